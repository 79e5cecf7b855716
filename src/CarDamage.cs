using UnityEngine;

public class CarDamage : MonoBehaviour
{

    public float health = 40;
    bool dead = false;
    public GameObject blast;

    //if you're using your own custom crash and explosion animation, 
    //set this to false
    public bool useAnimation = true;


    public void ReduceCarHealth(float damage)
    {
        //reduce health
        health -= damage;

        //if health is 0 or less, 
        if (health <= 0f && !dead)
        {

            // Set first so that further hits after health drops to zero skip this block, and the
            // sub-objective advances only once for each car.
            dead = true;
            GameObject explosion = Instantiate(
                blast, transform.position, transform.rotation);
            // The explosion object is removed after two seconds, separately from the car.
            Destroy(explosion, 2f);

            //only play wrecked animation if flag is set
            if (useAnimation == true)
                transform.GetChild(0).GetComponent<Animation>().Play();

            //disable the collider and detach from the parent
            transform.GetComponent<BoxCollider>().enabled = false;
            transform.parent = null;

            GameManager1.instance.updateSubObjective();

            Destroy(gameObject, 3f);

        }

    }


}
