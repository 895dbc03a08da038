/*
 * Keeps a spawned number inside a fixed box on x and z and, when an object named PLAYER touches it
 * outside the killed state, records which number it was, raises NUMBERS_SPAWNER.i so the next one
 * spawns, and destroys it.
 */
using UnityEngine;

[System.Serializable]
public class NUMBER_DESTROY : MonoBehaviour
{
    public new void Update()
    {
        if (gameObject.name == "FIVE")
        {
            Vector3 position = transform.position;
            position.x = Mathf.Clamp(transform.position.x, -2, 3.9f);
            transform.position = position;
            position = transform.position;
            // FIVE is held to z of 0 or less, so at z 1.5 it moves to 0; the others may go up to
            // 2.4.
            position.z = Mathf.Clamp(transform.position.z, -2.4f, 0);
            transform.position = position;
        }
        else
        {
            Vector3 position = transform.position;
            position.x = Mathf.Clamp(transform.position.x, -2, 3.9f);
            transform.position = position;
            position = transform.position;
            position.z = Mathf.Clamp(transform.position.z, -2.4f, 2.4f);
            transform.position = position;
        }
    }

    public new void OnCollisionEnter(Collision collision)
    {
        string name = collision.transform.name;
        // This matches the colliding object's name, not its tag.
        if (name == "PLAYER" && !MASTER_CONTROL.killedstate)
        {
            NUMBERS_SPAWNER.i++;
            if (gameObject.name == "FIVE")
            {
                MASTER_CONTROL.gotfive = true;
                // Each number sets its own pitch, 0.1, 1.1 or 2.1, before number_collected is
                // raised.
                FMODsound.collected_pitch = 0.1f;
            }
            if (gameObject.name == "THREE")
            {
                MASTER_CONTROL.gotthree = true;
                FMODsound.collected_pitch = 1.1f;
            }
            if (gameObject.name == "EIGHT")
            {
                MASTER_CONTROL.goteight = true;
                FMODsound.collected_pitch = 2.1f;
            }
            FMODsound.number_collected = true;
            Destroy(gameObject, 0);
        }
    }

    public new void Main()
    {
    }
}
