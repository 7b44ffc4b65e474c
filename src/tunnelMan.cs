/*
 * Relays tunnel events to the components on its own game object, mostly by broadcasting messages
 * to them and their children. Climax values instead go straight to the createTunnel component,
 * which ClimaxIs only reaches after Start has cached it.
 */
using UnityEngine;

/// <summary>
/// Tunnel man.
/// 
/// Manage tunnel manager
/// </summary>

[System.Serializable]
public class tunnelMan : MonoBehaviour
{
    private createTunnel tunnelS ;
    private openNode nodeS ;

    public virtual void  Start (){
        tunnelS = (createTunnel)GetComponent(typeof(createTunnel));
        nodeS = (openNode)GetComponent(typeof(openNode));
    }

    public virtual void  Arousing ( bool on  ){
        Debug.Log(name + " Man Arousing " + on);
        gameObject.BroadcastMessage("Arousal", on);
    }

    public virtual void  Climaxing ( bool on  ){
        Debug.Log(name + " Man Climaxing " + on);
        gameObject.BroadcastMessage("Climax", on);
    }

    public virtual void  Opening ( Vector3 parameters  ){
        gameObject.BroadcastMessage("Open", parameters);
    }

    public virtual void  ArousalIsNow ( float arousal  ){
        gameObject.BroadcastMessage("ArousalIs", arousal);
    }

    public virtual void  ClimaxIs ( float climax  ){
        tunnelS.ClimaxIs(climax);       //let tunnel handle max processing
    }

    public virtual void  StageIs ( int stage  ){
        gameObject.BroadcastMessage("StageSet", stage);
    }

    public virtual float GetFlowerOpen (){
        float tunnelOpenness = 0 ;
        // Without an openNode component, the openness is reported and returned as 0.
        if(nodeS){
            tunnelOpenness = nodeS.GetFlowerOpen() ;
        }
        // The value is broadcast as well as returned, so listeners are updated every time it is
        // queried.
        gameObject.BroadcastMessage("FlowerOpen", tunnelOpenness);

        return tunnelOpenness ;
    }
}
