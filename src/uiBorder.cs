/*
 * Draws a border of dots around the screen edge, with mirrored right and left halves, and shows a
 * number of lit dots that follows a delight score. CreateBorder must run first to build the dot
 * pairs, and PositionBorder then lays them along the four edge anchors. DisplayDots, ShowDelight
 * and StoredDelight set the count, and ColorDots reveals the dots one after another through
 * delayed coroutines. Arousal and Climax switch a random bounce that Update drives every 0.05
 * seconds. New reveals and mode changes stop any running coroutines.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class uiBorder : MonoBehaviour
{

    public GameObject dotO ;
    public GameObject dotHostO ;
    public GameObject dotParentO ;

    public Transform topT ;
    public Transform rightT ;
    public Transform bottomT ;
    public Transform leftT ;

    /// <summary>
    /// This is the number of dot pairs; each index has a right dot and a mirrored left dot.
    /// </summary>
    private float numberOfDots = 130 ;
    private float growFactor = 0.2f ;
    /// <summary>
    /// Scales delight and flower values into dot counts.
    /// </summary>
    private float delightFactor = 5 ;

    /// <summary>
    /// Holds the dot count from the last StoredDelight call; ShowDelight adds to it, and GrowBorder
    /// lifts dots starting from it.
    /// </summary>
    private float storedDelight ;
    private bool borderCreated ;
    private Renderer[] dotRightR ;
    private Renderer[] dotLeftR ;
    private Transform[] dotParentRightT ;
    private Transform[] dotParentLeftT ;
    private bool climaxing ;
    private float bounceTime ;

    public Material dotMat ;
    /// <summary>
    /// FlowerColor sets this to -1, which never equals a requested count, so the next positive
    /// DisplayDots call redraws.
    /// </summary>
    private int visibleDots ;
    private Transform[] dotRightT ;
    private Transform[] dotLeftT ;

    public virtual void  OnLevelWasLoaded ( int level  ){
        climaxing = false ;
    }

    public virtual void  Update (){
        if(climaxing && Time.time > bounceTime){
            BounceDots ();
            bounceTime = Time.time + 0.05f ;
        }
    }

    public virtual void  CreateBorder (){
        dotRightR = new Renderer[(int)numberOfDots] ;
        dotLeftR = new Renderer[(int)numberOfDots] ;
        dotRightT = new Transform[(int)numberOfDots] ;
        dotLeftT = new Transform[(int)numberOfDots] ;
        dotParentRightT = new Transform[(int)numberOfDots] ;
        dotParentLeftT = new Transform[(int)numberOfDots] ;

        int i ;
        for(i = 0 ; i < numberOfDots ; i++){
            // Each dot is wrapped in its own dotParentO instance. PositionBorder places the parent
            // on an edge, while FlipDotNow turns and lifts only the child.
            GameObject newDot = (GameObject)(GameObject.Instantiate(dotO));
            newDot.name = "dot right " + i ;
            GameObject newDot2 = (GameObject)(GameObject.Instantiate(dotO));
            newDot2.name = "dot left " + i ;

            dotRightR[i] = newDot.renderer ;
            dotLeftR[i] = newDot2.renderer ;

            GameObject newGO = (GameObject)(GameObject.Instantiate(dotParentO));
            Transform newDotParentT = newGO.transform ;
            newDotParentT.name = "dot parent right " + i ;
            newDot.transform.parent = newDotParentT ;

            GameObject newGO2 = (GameObject)(GameObject.Instantiate(dotParentO));
            Transform newDotParentT2 = newGO2.transform ;
            newDotParentT2.name = "dot parent left " + i ;
            newDot2.transform.parent = newDotParentT2 ;


            dotRightT[i] = newDot.transform ;
            dotParentRightT[i] = newDotParentT ;

            dotLeftT[i] = newDot2.transform ;
            dotParentLeftT[i] = newDotParentT2 ;
        }
        // The flag is set before DisplayDots(0) so that the call really hides every new dot.
        borderCreated = true ;

        DisplayDots (0);

        Destroy (dotHostO);
    }

    public virtual void  PositionBorder ( float screenToWorld , int orientationID  ){
        float sideHeight = Screen.height ;
        float sideWidth = Screen.width ;
        // Orientations 1 and 2 swap the screen width and height.
        if(orientationID == 1 || orientationID == 2){
            sideHeight = Screen.width ;
            sideWidth = Screen.height ;
        }

        Vector3 moveTo = topT.position ;
        moveTo.y = (sideHeight / 2) * screenToWorld ;
        topT.position = moveTo ;

        Vector3 moveTo2 = bottomT.position ;
        moveTo2.y = -((sideHeight / 2)*screenToWorld) ;
        bottomT.position = moveTo2 ;

        Vector3 moveTo3 = rightT.position ;
        moveTo3.x = (sideWidth / 2) * screenToWorld ;
        rightT.position = moveTo3 ;

        // The side anchors are lowered to the bottom edge so their dots climb upward from there.
        float yZero = bottomT.position.y ;
        Vector3 moveTo4 = rightT.position ;
        moveTo4.y = yZero ;
        rightT.position = moveTo4 ;

        Vector3 moveTo5 = leftT.position ;
        moveTo5.x = -((sideWidth / 2) * screenToWorld) ;
        leftT.position = moveTo5 ;

        float yZero2 = bottomT.position.y ;
        Vector3 moveTo6 = leftT.position ;
        moveTo6.y = yZero2 ;
        leftT.position = moveTo6 ;

        //total length
        float totalSize = sideWidth + sideHeight ;

        //set fraction of total
        float heightFraction = sideWidth / totalSize ;
        float widthFraction = sideHeight / totalSize ;

        //break into dot amounts
        float horizontalBits = Mathf.Round(heightFraction * (numberOfDots * 0.5f)) * 2 ;
        float verticalBits = (numberOfDots - horizontalBits);

        // With 74 horizontal bits, 37 dots of this width span half the width from the anchor. The
        // mirrored left copies cover the other half, and the 56 side dots span the full height.
        float iWidth = (sideWidth / horizontalBits) * screenToWorld ;
        float iHeight = (sideHeight / verticalBits) * screenToWorld ;

        int i ;
        Transform dotT ;
        Transform dotT2 ;
        bool flipSide = false ;
        for(i = 0 ; i < numberOfDots ; i++){
            dotT = dotParentRightT[i];
            // Indices run outward along the bottom, up the right side, then along the top back
            // toward the anchor: at the top, i=93 sits at 36.5 widths and i=129 at 0.5.
            if(i < horizontalBits / 2){
                flipSide = false ;
                dotT.parent = bottomT ;
                dotT.localPosition = new Vector3((iWidth * 0.5f) + (i * iWidth),0,0);
                dotT.localEulerAngles = new Vector3(0,0,0);
                dotT.localScale = new Vector3(iWidth,iWidth,iWidth);
            }else if(i < horizontalBits / 2 + verticalBits){
                flipSide = true ;
                dotT.parent = rightT ;
                dotT.localPosition = new Vector3(0,( iHeight * 0.5f) + (i - (horizontalBits / 2)) * iHeight,0);
                dotT.localEulerAngles = new Vector3(0,0,90);
                dotT.localScale = new Vector3(iHeight,iHeight,iHeight);
            }else{
                flipSide = false ;
                dotT.parent = topT ;
                dotT.localPosition = new Vector3((verticalBits+horizontalBits-i) * iWidth - (iWidth * 0.5f), 0,0);
                dotT.localEulerAngles = new Vector3(180,180,0);
                dotT.localScale = new Vector3(iWidth,iWidth,iWidth);
            }


            // The left copy shares the right dot's parent, except that side dots go on leftT. It
            // takes the negated x, and side dots also get an extra 180 degrees on z.
            dotT2 = dotParentLeftT[i];
            dotT2.parent = dotT.parent ;
            if(flipSide){
                dotT2.parent = leftT ;
            }
            dotT2.localPosition = dotT.localPosition ;
            float xInvert = -dotT.localPosition.x ;
            Vector3 changePos = dotT2.localPosition ;
            changePos.x = xInvert ;
            dotT2.localPosition = changePos ;
            dotT2.localEulerAngles = dotT.localEulerAngles ;
            if(flipSide){
                float zRot = dotT2.localEulerAngles.z + 180 ;
                Vector3 rotFlip = dotT2.localEulerAngles ;
                rotFlip.z = zRot ;
                dotT2.localEulerAngles = rotFlip ;
            }
            dotT2.localScale = dotT.localScale ;
        }
    }

    public virtual void  DisplayDots ( int maxDot  ){
        if(borderCreated){
            // A zero or negative count hides every dot at once. A positive count redraws only when
            // it differs from the current one, and nothing happens before CreateBorder.
            if(maxDot > 0){
                if(visibleDots != maxDot){
                    visibleDots = maxDot ;
                    ColorDots ();
                }
            }else{
                int i ;
                for(i = 0 ; i < numberOfDots ; i++){
                    dotRightR[i].enabled = false ;
                    dotLeftR[i].enabled = false ;
                }
                visibleDots = 0 ;
            }
        }
    }

    public virtual void  ShowDelight ( float delightScore  ){
        // With storedDelight 10 and a score of 3, the count is 10 + 3*0.2*5 = 13 dots, with
        // fractions truncated.
        DisplayDots ((int)((storedDelight) + (delightScore * growFactor * delightFactor)));
    }

    public virtual void  StoredDelight ( float flower  ){
        // A flower value of 4 banks 20 dots and shows them.
        storedDelight = (flower * delightFactor);
        DisplayDots ((int)storedDelight);
    }

    public virtual void  FlowerColor ( Color thisColor  ){
        dotMat.color = thisColor ;
        Color alphaColor = dotMat.color ;
        alphaColor.a = 1 ;
        dotMat.color = alphaColor ;

        visibleDots = -1 ;
    }

    public virtual void  ColorDots (){
        // Cancels an unfinished reveal so its delayed flips cannot land after the new count is
        // applied.
        StopAllCoroutines () ;
        
        // The per-dot delay shrinks as more dots are shown. For 100 dots it is 31*0.0005 = 0.0155
        // s, so the last flip starts about 1.5 s in.
        float timeDelta = ((numberOfDots - visibleDots + 1) * 0.0005f);
        float flipDuration = timeDelta * 1 ;

        int i ;
        if(borderCreated){
            for(i = 0 ; i < visibleDots ; i++){
                // Each dot is levelled at once, then lifted by 0.1 and shown after its delay, then
                // dropped back one step later, so a ripple runs along the border.
                FlipDotNow (i,0,0);
                float delayTime = i * timeDelta ;
                StartCoroutine(FlipDot (i, 0, 0.1f, delayTime));
                StartCoroutine(FlipDot (i, 0, 0, delayTime + flipDuration));
            }
            // Dots above a smaller count are hidden.
            for(i = visibleDots ; i < numberOfDots ; i++){
                dotRightR[i].enabled = false ;
                dotLeftR[i].enabled = false ;
            }
        }
    }

    public virtual IEnumerator FlipDot ( int dotNum , float degrees , float offset , float delayTime  ){
        // Indices past the arrays are skipped here and in FlipDotNow. Otherwise the coroutine
        // waits, applies the pose and shows both dots of the pair.
        if(dotNum < dotRightR.Length){
            yield return new WaitForSeconds (delayTime);

            FlipDotNow (dotNum, degrees, offset);
            dotRightR[dotNum].enabled = true ;
            dotLeftR[dotNum].enabled = true ;
        }
    }

    /// <summary>
    /// degrees sets the child's y rotation and offset sets its local y, for both dots of the pair,
    /// while the parent keeps its edge placement.
    /// </summary>
    public virtual void  FlipDotNow ( int dotNum , float degrees , float offset  ){
        if(dotNum < numberOfDots){
            Transform tmpT = dotRightT[dotNum];
            Transform tmpT2 = dotLeftT[dotNum];

            Vector3 curRotate = tmpT.localEulerAngles ;
            curRotate.y = degrees ;
            tmpT.localEulerAngles = curRotate ;

            Vector3 curRotate2 = tmpT2.localEulerAngles ;
            curRotate2.y = degrees ;
            tmpT2.localEulerAngles = curRotate2 ;

            Vector3 curLoc = tmpT.localPosition ;
            curLoc.y = offset ;
            tmpT.localPosition = curLoc ;

            Vector3 curLoc2 = tmpT2.localPosition ;
            curLoc2.y = offset ;
            tmpT2.localPosition = curLoc2 ;
        }
    }

    public virtual void  GrowBorder ( float timer  ){
        // Mathf.Lerp clamps timer to 0..1. With 10 stored and 30 visible, a timer of 0.5 turns the
        // first 20 dots by 180 degrees.
        int liftEnd = (int)Mathf.Lerp(storedDelight, visibleDots, timer);
        int i ;
        for(i = 0 ; i < liftEnd ; i++){
            FlipDotNow (i, 180, 0.1f);
        }
    }

    public virtual void  Arousal ( bool on  ){
        climaxing = on ;

        StopAllCoroutines () ;

        int i ;
        // Levels the lit dots after cancelling any reveal or bounce in progress.
        for(i = 0 ; i < visibleDots ; i++){
            FlipDotNow (i, 0, 0);
        }
    }

    public virtual void  Climax ( bool on  ){
        // Climax(true) stops the bounce and Climax(false) turns it on; Arousal sets the same flag
        // the other way round.
        climaxing = !on ;
        StopAllCoroutines ();
        // Any unfinished flips have just been cut, and the lit dots are levelled 1.3 seconds
        // later.
        StartCoroutine(ResetAllDots (1.3f));
    }

    public virtual IEnumerator ResetAllDots ( float waitTime  ){
        yield return new WaitForSeconds (waitTime);

        int i ;
        for(i = 0 ; i < visibleDots ; i++){
            FlipDotNow (i, 0, 0);
        }
    }

    public virtual void  BounceDots (){
        int i ;
        for(i = 0 ; i < 5 ; i++){
            // Each tick picks five random lit indices, with the maximum excluded, and lifts each
            // by 0.1 before dropping it 0.23 seconds later.
            int dotNum = Random.Range (0, visibleDots);
            StartCoroutine(FlipDot (dotNum,0,0.1f,0));
            StartCoroutine(FlipDot (dotNum,0,0,0.23f));
        }
    }

}
