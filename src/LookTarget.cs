/*
 * Finds the nearest object carrying any TargetTag tag and, once one is found, turns about the
 * vertical axis toward it each frame while silahdonsunmu is true.
 */
using UnityEngine;

public class LookTarget : MonoBehaviour {
    public string[] TargetTag = new string[] {"DusmanAraba"};
    GameObject target;
    public bool silahdonsunmu = true;

    void Update() {
       
        if(target) { // bizim arac sadece bir kere tespit edilebilir sonrasında target mevcut olduğu için tespit edilmez.
            if (silahdonsunmu)
            {
                RotateTowards(target.transform.position);
            }
        }
        else
            { 
                   // Starting at int.MaxValue lets the first candidate win; the loops keep the
                   // closest across all tags, and the search runs again only after the target is
                   // destroyed.
                   float dist = int.MaxValue;
                   for (int i = 0; i < TargetTag.Length; i++) {
                    if (GameObject.FindGameObjectsWithTag(TargetTag[i]).Length > 0)
                    {
                        GameObject[] arabalar = GameObject.FindGameObjectsWithTag(TargetTag[i]);
                        for (int j = 0; j < arabalar.Length; j++)
                        {
                            float hold = Vector3.Distance(arabalar[j].transform.position, transform.position);
                            if (dist > hold)
                            {
                                dist = hold;
                                target = arabalar[j];
                            }
                        }
                    }
        
                 }
        
            }
    }
    void RotateTowards(Vector3 position) {
        
        Vector3 vectorToTarget = position - transform.position;
        vectorToTarget.y = 0;
        // Below 0.1 units of horizontal distance there is no usable direction to look along, so
        // rotation is skipped.
        if (vectorToTarget.magnitude < 0.1f) {
            
            return;
        }
        // Slerp by 3 × deltaTime closes that fraction of the remaining angle each frame, about 5%
        // at 60 fps; the next line drops any x and z tilt.
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(vectorToTarget), 3.0f * Time.deltaTime);
        transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);//z eklersen ve diğer değer de 90 olunca upsite down oluyor. 360 derece dönüyor.
    }

}
