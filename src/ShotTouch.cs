/*
 * Shows a particle effect where the left mouse button is pressed. init loads the effect and a
 * separate effect camera, instantiates both, parents the effect to the camera and turns emission
 * off. It must run before update, which Unity does not call by itself, so other code has to call
 * it. On each press, update moves the effect to the converted press point and restarts it.
 */
using UnityEngine;

public class ShotTouch : MonoBehaviour {

    GameObject effect;
    GameObject effectcamera;
    Vector3 touch_pos;
    GameObject insEffect;

    float touch_z = 15.0f;

    void Start()
    {

    }

    void Update()
    {
    
    }

    public void init(){
        //---エフェクト読み込み---
        effect = Resources.Load("Effect/Shot_touch_effect") as GameObject;
        //---エフェクトのカメラを読み込み---
        effectcamera = Resources.Load("PreFab/player/effectCamera") as GameObject;
        //---エフェクトカメラ生成---
        effectcamera = Instantiate(effectcamera, effectcamera.transform.position, effectcamera.transform.rotation) as GameObject;
        //---エフェクトの生成---
        insEffect = Instantiate(effect,effectcamera.transform.position,Quaternion.Euler(0,180.0f,0)) as GameObject;
        //---エフェクトの無効化---
        insEffect.particleSystem.enableEmission = false;
        //---子設定---
        insEffect.transform.parent = effectcamera.transform;
    }

    public void update()
    {
        if(Input.GetMouseButtonDown(0)){

            touch_pos = Input.mousePosition;
            touch_pos = effectcamera.camera.ScreenToWorldPoint(touch_pos);
            // Only x and y of the converted point are kept, and z is replaced with 5 before the
            // point is used as the effect's local position under the camera.
            touch_pos = new Vector3(touch_pos.x, touch_pos.y, 5.0f);

            insEffect.transform.localPosition = touch_pos;
            insEffect.particleSystem.enableEmission = true;
            insEffect.particleSystem.Play();
        }
        
    }
}
