using UnityEngine;

/// <summary>
/// Class used for simulating the projectile that tower launches at the enemy.
/// This class should be attacked to the empty gameobject in the game.
/// </summary>
[RequireComponent(typeof(BoxCollider2D))]
public class ProjectileBehaviour : MonoBehaviour
{
    /// <summary>
    /// Explosion animation prefab that will simulate the hit when projectile hits the target
    /// </summary>
    public GameObject ExplosionAnimation;

    /// <summary>
    /// Game object that holds the target for this projecile.
    /// If the game object is destroied, projectile dissapears
    /// </summary>
    private GameObject target;

    /// <summary>
    /// Fixed damage of this particular projecile
    /// </summary>
    private int damage;

    /// <summary>
    /// Projectile speed
    /// </summary>
    public float Speed = 10f;

    /// <summary>
    /// Transofm component for the projecile so that we dont need to grab it every frame
    /// </summary>
    private Transform tra;

    /// <summary>
    /// Collider that resides on the object.
    /// Will be used to see if it collides with the enemies
    /// </summary>
    private BoxCollider2D box;

    /// <summary>
    /// Sets the game object that will be used as the target for this projectile
    /// </summary>
    /// <param name="target">Target which we want to fire on</param>
    public void SetProjectile(GameObject target, int damage)
    {
        // This must be called straight after the projectile is created, because Update reads both
        // the target and the cached transform.
        this.target = target;
        this.damage = damage;
        this.tra = transform;
        //Set the collider reference and make it a trigger
        this.box = GetComponent<BoxCollider2D>();
        // The collider is a trigger, so hits are reported through OnTriggerEnter2D rather than
        // producing a physical collision.
        box.isTrigger = true;
        Debug.Log("Projectile was set!");
    }

    /// <summary>
    /// Called once per frame
    /// </summary>
    void Update()
    {
        //If target exists, move the projectile towards the target.
        if (target != null)
        {
            // MoveTowards never moves past the target, so the projectile can end on the target's
            // position but not overshoot it.
            tra.position = Vector3.MoveTowards(tra.position, target.transform.position, Speed * Time.deltaTime);
        }
        else
        {
            //Destroy projecile if the target game object gets destroyied
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Collison trigger for the box collider
    /// </summary>
    void OnTriggerEnter2D(Collider2D coll)
    {
        //Enemy compopnent isn't used, because we're simply dealing with the damage, not any other property
        if (coll.gameObject.tag == "Enemy")
        {
            // Only objects tagged "Enemy" react, so the projectile passes through anything else it
            // touches.
            Debug.Log("Hitted the enemy");
            //Create explosion animation for the projectile anwhere where we hit one of the enemies
            Instantiate(ExplosionAnimation, coll.gameObject.transform.position, Quaternion.identity);
            //Retrieve the behaviour of the enemy and subtract the projectile damage from it's health
            EnemyBehaviour target = coll.gameObject.GetComponent<EnemyBehaviour>();
            // Health is reduced before OnEnemyHitted runs, so the handler already sees the new
            // health.
            target.Enemy.Health -= damage;
            target.OnEnemyHitted();

            // The projectile is removed after its first enemy hit, so each projectile deals its
            // damage once.
            Destroy(gameObject);
        }
    }
}
