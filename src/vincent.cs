/*
 * Plays a short intro where the camera follows a walking character before the truck can be driven.
 * Start hides the driver, freezes the truck, saves the camera's distance, height and pitch, and
 * points the camera at the walker with animator Forward set to 0.5. After timedeactivate seconds
 * it hides the walker and shows the driver. It then unfreezes the truck, enables its controller,
 * and restores the saved camera values. Finally it shows the buttons again and sets the manager's
 * vincentOturdu flag.
 */
using UnityEngine;
using System.Collections;

public class vincent : MonoBehaviour {



    public GameObject driverGO;
    public GameObject vincentGO;
    public GameObject carCameraGO;
    public GameObject cameraButton;
    public GameObject gazFrenPanel;
    public float pitchAngelVin;
    float olddistance, oldheight, oldpitch;
    public Transform truckTr;
    public Transform kasa;
    public float distVin = 3f;
    public float heightVin = 3.5f;
    public float timedeactivate = 4f;
    IEnumerator Start()
    {
        driverGO.SetActive(false);
        // Frozen for the intro; VincentCameraDeactive clears the constraints again.
        truckTr.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
        // Saved so distance, height and pitch can be restored after the camera follows the walker.
        olddistance = carCameraGO.GetComponent<CarCameras>().distance;
        oldheight = carCameraGO.GetComponent<CarCameras>().height;
        oldpitch = carCameraGO.GetComponent<CarCameras>().pitchAngle;

        vincentGO.GetComponent<Animator>().SetFloat("Forward", 0);

        VincentCameraActive();

        // Start runs as a coroutine, so this waits timedeactivate seconds of scaled game time
        // before the handover.
        yield return new WaitForSeconds(timedeactivate);
        VincentCameraDeactive();
    }

    void VincentCameraActive()
    {
        // Hides the camera button and the gas and brake panel while the camera follows the walker.
        ActDeactBtn(false);

        carCameraGO.GetComponent<CarCameras>().target = vincentGO.transform;
        carCameraGO.GetComponent<CarCameras>().distance = distVin;
        carCameraGO.GetComponent<CarCameras>().height = heightVin;
        carCameraGO.GetComponent<CarCameras>().pitchAngle = pitchAngelVin;

        vincentGO.GetComponent<Animator>().SetFloat("Forward", 0.5f);
    }
    void VincentCameraDeactive()
    {
        vincentGO.SetActive(false);
        driverGO.SetActive(true);
       
        truckTr.rigidbody.constraints = RigidbodyConstraints.None;
    
        truckTr.GetComponent<AxisCarController>().enabled = true;


        carCameraGO.GetComponent<CarCameras>().distance = olddistance;
        carCameraGO.GetComponent<CarCameras>().height = oldheight;
        carCameraGO.GetComponent<CarCameras>().pitchAngle = oldpitch;

        carCameraGO.GetComponent<CarCamerasController>().ResetCamera(truckTr);

        ActDeactBtn(true);

        // Set only at the end of the handover, after the camera and buttons are restored.
        GManager.instance.vincentOturdu = true;




    }

  void  ActDeactBtn(bool durum)
    {
        cameraButton.SetActive(durum);
        gazFrenPanel.SetActive(durum);


    }
    
}
