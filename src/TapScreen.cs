/*
 * Casts a ray from the main camera through the mouse position, up to 150 units, when the left
 * button is pressed, released or held. On a hit, it stores the collider's GameObject in
 * target_object and returns true. objectName reads that stored object, so it still names the last
 * hit after later misses. getObject returns this component's own GameObject, not the hit one.
 */
using UnityEngine;

public class TapScreen : MonoBehaviour {

    public GameObject target_object;
    float ray_dis = 150.0f;

	void Start () {
	
	}
	
	void Update () {
	
	}

    /// <summary>
    /// This is true only on the frame the button goes down, and only when the ray hits a collider
    /// within ray_dis.
    /// </summary>
    public bool tapScreen(){
        
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit=new RaycastHit();
            if (Physics.Raycast(ray, out hit, ray_dis))
            {
                target_object = hit.collider.gameObject;
                return true;
            }
        }
        return false;
    }

    public bool upScreen()
    {

        if (Input.GetMouseButtonUp(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit=new RaycastHit();
            if (Physics.Raycast(ray, out hit, ray_dis))
            {
                target_object = hit.collider.gameObject;
                return true;
            }
        }
        return false;
    }

    public bool pushScreen()
    {

        if (Input.GetMouseButton(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit=new RaycastHit();
            if (Physics.Raycast(ray, out hit, ray_dis))
            {
                target_object = hit.collider.gameObject;
                return true;
            }
        }
        return false;
    }
    
    public string objectName(){

        if(target_object != null){
            return target_object.name;
        }else{
            return string.Empty;
        }
    }

    public GameObject getObject(){
        return this.gameObject;
    }
    
}
