using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Used for storing wave info and serializing it onto the GUI. <br />
/// Contains corresponding wave number, wave type and wave size.
/// </summary>
public class WaveGUI : MonoBehaviour
{
    #region Variables
    // Texts used to change the content of wave info.
    [SerializeField]
    private Text tbxWaveNumber,
                 tbxWaveType,
                 tbxWaveSize;
    // Same explanation as above except that it is used to change the wave icon.
    [SerializeField]
    private Image imgIcon;
    #endregion

    #region Methods
    // Set the wave data for repsective wave object.
    public void SetWave(int waveNumber, string waveType, int waveSize, int enemyType)
    {
        // Set wave text data.
        tbxWaveNumber.text = waveNumber.ToString();
        // The type text is passed in already formatted, separately from the numeric enemyType used
        // for the icon.
        tbxWaveType.text = waveType;
        tbxWaveSize.text = waveSize.ToString();
        // Change the icon based on the enemy type.
        switch (enemyType)
        {
            // Enemy types 0 to 2 map to sprites loaded from Resources. Any other value leaves the
            // template's current sprite in place.
            case 0:
                imgIcon.sprite = Resources.Load<Sprite>("Enemy");
                break;
            case 1:
                imgIcon.sprite = Resources.Load<Sprite>("Enemy2");
                break;
            case 2:
                imgIcon.sprite = Resources.Load<Sprite>("Enemy3");
                break;
        }
    }
    #endregion
}
