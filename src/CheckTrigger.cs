/*
 * Keeps a public flag set while a collider tagged Bike or Vehicle is inside this trigger, raising
 * it on entry and lowering it on exit.
 */
using UnityEngine;




public class CheckTrigger : MonoBehaviour {



    public bool IsVehicleReached;

    void OnTriggerEnter(Collider other)

    {

        if (other.CompareTag("Bike"))

        {

            IsVehicleReached = true;

            print("Bike");

        }

        else if (other.CompareTag("Vehicle"))

        {



            IsVehicleReached = true;



        }





    }





    void OnTriggerExit(Collider other)

    {

        if (other.CompareTag("Bike") || other.CompareTag("Vehicle"))
        {
            // One flag covers every tagged collider, so any single exit clears it even if another
            // is still inside.
            IsVehicleReached = false;
        }



    }





}
