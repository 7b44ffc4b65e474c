/*
 * Ripples the tunnel by moving each node up and down along a sine wave whose size swells after
 * StartMoving and then decays back to nullIntensity. Update steps the motion every 0.075 seconds
 * rather than every frame. StageSet, which a tunnelMan broadcast reaches, restarts the swell, and
 * Start switches the component off when the lowrez preference is set.
 */
using UnityEngine;

/// <summary>
/// Tunnel motion.
/// 
/// provide forward movement down the tunnel
/// </summary>

[System.Serializable]
public class tunnelMotion : MonoBehaviour
{
    public float maxIntensity = 2.0f ;
    public bool waving ;
    public float nullIntensity ;

    private createTunnel tunnelS ;
    private int numberOfNodes ;
    private bool moving ;
    private float speed = 0.8f ;
    private float intensity ;
    private float intensityTarget ;
    private float minIntensity = 0.01f ;
    private float moveTime ;

    public virtual void  Start (){
        tunnelS = (createTunnel)GetComponent(typeof(createTunnel));
        numberOfNodes = tunnelS.GetNumberOfNodes();

        bool lowRez = false ;
        if(PlayerPrefs.GetInt("lowrez", 0) > 0){
            lowRez = true ;
        }

        enabled = !lowRez ;
    }

    public virtual void  Update (){
        if(Time.time > moveTime){
            if(moving || waving){
                // When the eased intensity drops below minIntensity, it snaps to the resting
                // value; after that, only waving keeps the nodes moving.
                if(intensity < minIntensity){
                    intensityTarget = nullIntensity ;
                    intensity = nullIntensity ;
                    moving = false ;
                }
                MoveNodes ();
            }

            moveTime = Time.time + 0.075f ;
        }

        if(Application.isEditor && Input.GetKeyUp("h")){
            StartMoving();
        }
    }

    public virtual void  MoveNodes (){
        float stepTime = 0.075f ;
        // Intensity eases 15% of the way to the target each step, while the target drops 0.075 per
        // step down to nullIntensity. Starting from 2, the target reaches the floor after about 27
        // steps, or two seconds.
        intensity = Mathf.Lerp(intensity, intensityTarget, stepTime * 2);

        float timeFactor = Time.time * 2 ;
        for(int i = 0 ; i < numberOfNodes ; i++){
            // Each node's phase lags the previous one by 0.8 radians, so the wave travels along
            // the tunnel.
            float yfactor = Mathf.Sin(timeFactor + (i * speed)) * intensity ;
            tunnelS.MoveNode(i, new Vector3(0,yfactor,0));
        }

        intensityTarget = Mathf.Max (intensityTarget - stepTime, nullIntensity);
    }

    public virtual void  StartMoving (){
        intensity = minIntensity ;
        intensityTarget = maxIntensity ;
        moving = true ;
    }

    public virtual void  StageSet ( int stage  ){
        StartMoving ();
    }
}
