/*
 * Moves the experience through three stages as the delight score rises, and adds mixer tracks at
 * evenly spaced score steps. Difficulty must be called first to set the thresholds and start
 * checking. Update then polls about once a second, and SetStage enters each stage at most once
 * through Shaping, which passes the stage to the delight, sound, view, mixer and tunnel
 * components.
 */
using UnityEngine;

[System.Serializable]
public class shapeTunnel : MonoBehaviour
{

    public delight delightS ;
    public view viewS ;
    public soundMan soundS ;
    public arousalMixer mixerS ;
    public speakInterface speakS ;

    private tunnelMan tunnelS ;

    private float shapeTime ;

    private float stage2 ;
    private float stage3 ;
    private float stage4 ;
    private bool stage2on ;
    private bool stage3on ;
    private bool stage4on ;
    private bool shaping ;

    private float difficultyFactor ;
    private float trackLimit ;


    public virtual void  Start (){
        tunnelS = (tunnelMan)GetComponent(typeof(tunnelMan));
    }
    public virtual void  Update (){
        if(shaping){
            if(Time.time> shapeTime){
                SetStage ();
                shapeTime = Time.time + 1.01f ;
            }

            if(Application.isEditor){
                DevCheat ();
            }
        }
    }

    public virtual void  Difficulty ( float thisFactor  ){
        difficultyFactor = thisFactor ;
        // Stage thresholds are 1, 2 and 3 times the factor; a factor of 0.6 gives 0.6, 1.2 and
        // 1.8.
        stage2 = thisFactor * 1f ;
        stage3 = thisFactor * 2f ;
        stage4 = thisFactor * 3f ;
        // The track threshold starts at a third of the factor and rises by a third each time it is
        // passed.
        trackLimit = 0.3333f ;

        shaping = true ;
    }

    public virtual void  SetStage (){
        float delightScore = delightS.GetDelight();
        bool hitLimit = false ;

        // The checks are independent, so one jump in score can enter several stages in a single
        // call.
        if(delightScore >= stage2 && !stage2on){
            stage2on = true ;
            Shaping (1) ;
            hitLimit = true ;
        }
        if(delightScore >= stage3 && !stage3on){
            stage3on = true ;
            Shaping (2) ;
            hitLimit = true ;
        }
        if(delightScore >= stage4 && !stage4on){
            stage4on = true ;
            Shaping (3) ;
            hitLimit = true ;
        }
        // hitLimit tells the mixer whether a stage was also entered in this call. Only one track
        // is added per call, even if the score has passed several steps.
        if(delightScore >= trackLimit * difficultyFactor){
            mixerS.AddTrack (hitLimit);
            trackLimit += 0.3333f ;
        }
    }

    public virtual void  Shaping ( int stageNum  ){
        delightS.StageChange (stageNum) ;
        soundS.PlayShape () ;
        viewS.Shape (stageNum) ;
        mixerS.AddStageTrack (stageNum) ;
        tunnelS.StageIs (stageNum) ;

        if(stageNum == 1){
            speakS.ForePlayDone ();
        }
    }

    public virtual void  DevCheat (){
        // These keys call Shaping without setting the stage flags, so the score can still trigger
        // the same stage later.
        if(Input.GetKeyUp ("b")){
            Shaping(1);
        }
        if(Input.GetKeyUp ("c")){
            Shaping(2);
        }
        if(Input.GetKeyUp ("d")){
            Shaping(3);
        }
    }
}
