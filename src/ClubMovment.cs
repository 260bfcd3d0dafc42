/*
 * Swings this object back and forth about the world up axis at 300 degrees per second. The sign of
 * the turn each frame comes from the rotation's quaternion y component and the swingingUp flag.
 */
using UnityEngine;

public class ClubMovment : MonoBehaviour {
    /// <summary>
    /// True means the next turn is positive about world up; cleared only in the branches that turn
    /// negative.
    /// </summary>
    bool swingingUp = true;
    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        
        // rotation.y is the quaternion component, not an angle in degrees. At 0.7 or above the
        // swing is pushed back negative whatever swingingUp holds.
        if(gameObject.transform.rotation.y < 0.7)
        {

            if(gameObject.transform.rotation.y > -0.4) 
            {

                if (swingingUp)
                {
                    gameObject.transform.Rotate(Vector3.up * Time.deltaTime * 300,Space.World);
                    swingingUp = true;
                }
                else
                {
                    gameObject.transform.Rotate(-Vector3.up * Time.deltaTime * 300, Space.World);

                    // swingingUp becomes true again once y drops to -0.325, which reverses the swing.
                    if (gameObject.transform.rotation.y <= -0.325)
                        swingingUp = true;
                    else
                        swingingUp = false;
                }
            }
            else
            {
                // At or below -0.4 the object is past the low end, so it always turns positive and
                // sets the flag.
                gameObject.transform.Rotate(Vector3.up * Time.deltaTime * 300,Space.World);
                swingingUp = true;

            }
        }
        else
        {

            // Leaves swingingUp false unless y is already at or below -0.325, so the middle branch
            // keeps turning negative on later frames.
            gameObject.transform.Rotate(-Vector3.up * Time.deltaTime * 300,Space.World);

            if (gameObject.transform.rotation.y <= -0.325)
                swingingUp = true;
            else
                swingingUp = false;


        }
        
       
	}
}
