/*
 * Makes an arrow turn one full circle over two seconds while fading in and out, then hide itself.
 * StartSpinning begins a run, and Start must already have cached the transform and material that
 * both other methods use.
 */
using UnityEngine;

[System.Serializable]
public class dialArrow : MonoBehaviour
{
    public Renderer myR ;
    private bool spinning ;
    private Transform myT ;
    private Material myMat ;
    private float spinFactor ;

    public virtual void  Start (){
        myT = transform ;
        myMat = myR.material ;
        myR.enabled = false ;
    }

    public virtual void  Update (){
        if(spinning){
            // Grows 2 per second, so the run ends at 4 after two seconds; times 90 that is 180
            // degrees per second.
            spinFactor += Time.deltaTime * 2 ;

            float turnFactor = (spinFactor * 90);
            float zeroFactor ;
            Color alphaColor ;

            Vector3 arrowLoc ;
            arrowLoc = myT.localEulerAngles ;
            arrowLoc.z = turnFactor ;
            myT.localEulerAngles = arrowLoc ;

            float fadeFactor = spinFactor ;
            // Alpha peaks at 0.3 once spinFactor passes 1, holds, then falls from 3 to 4; at 3.5
            // it is 0.15.
            if(spinFactor >= 3){
                fadeFactor = 4 - spinFactor ;
            }
            zeroFactor = Mathf.Clamp01 (fadeFactor) * 0.3f ;

            alphaColor = myMat.color ;
            alphaColor.a = zeroFactor ;
            myMat.color = alphaColor ;

            if(spinFactor >= 4){
                myR.enabled = false ;
                spinning = false ;
            }
        }
    }

    public virtual void  StartSpinning (){
        float zeroFactor = 0 ;
        Color alphaColor = myMat.color ;
        alphaColor.a = zeroFactor ;
        myMat.color = alphaColor ;

        myR.enabled = true ;
        spinFactor = 0 ;
        spinning = true ;
    }
}
