/*
 * Builds a ring of tunnel nodes cloned from a template and recycles them as the camera advances.
 * Go creates and chains the nodes, and it must run before any member that indexes the arrays;
 * Start caches the budFormation that MoveNode drives. Each MoveNode moves the camera's node to the
 * far end and advances the ring indices. It then refreshes the travel component with the new
 * camera and look transforms and hands the moved node to budFormation and the tunnel end. Climax
 * starts a flood that Update steps through FloodBuds every 0.05 s.
 */
using System;
using UnityEngine;

[Serializable]
public class createTunnel : MonoBehaviour
{
  public int numberOfNodes;
  public GameObject myNode;
  public Transform aimerT;
  public endOfTunnel tunnelEndS;
  public travel travelS;
  public tunnelParticles particlesS;
  private Transform cameraNodeT;
  private Transform cameraAnchorT;
  private Transform lookNodeT;
  private Transform lookNextNodeT;
  private int maxNode;
  private int farNode;
  private int lookNode;
  private int lookNextNode;
  private int cameraNode;
  private Transform[] nodes;
  private Transform[] anchors;
  private node[] nodeScripts;
  private decorations[] decorationsS;
  private bool arousalFull;
  private budFormation budFormS;
  private int floodCounter;
  private Transform[] flowers;
  private Transform[] buds;
  private bool flooding;
  private float myTime;
  private int floodID;

  public createTunnel()
  {
  }

  public virtual void Start()
  {
    this.budFormS = this.GetComponent<budFormation>();
  }

  public virtual void Go(int flowerID)
  {
    Vector3 position = new Vector3();
    Transform parentT = this.myNode.transform.parent;
    this.nodes = new Transform[this.numberOfNodes];
    this.anchors = new Transform[this.numberOfNodes];
    this.nodeScripts = new node[this.numberOfNodes];
    this.flowers = new Transform[this.numberOfNodes];
    this.buds = new Transform[this.numberOfNodes];
    this.decorationsS = new decorations[this.numberOfNodes];
    GameObject nodeObject = null;
    Transform nodeT = null;
    Transform anchorT = null;
    node nodeScript = null;
    int petalCount = this.GetComponent<petals>().myMaterials.Length;
    int index = 0;
    while (index < this.numberOfNodes)
    {
      nodeObject = (GameObject) UnityEngine.Object.Instantiate(this.myNode, position, Quaternion.identity);
      nodeObject.name = "Node " + index;
      nodeT = nodeObject.transform;
      anchorT = nodeT.Find("Anchor");
      // Each clone is created with identity rotation at the previous clone's Anchor, so the nodes
      // chain end to end from the origin.
      position = anchorT.position;
      nodeT.parent = parentT;
      nodeScript = nodeObject.GetComponent<node>();
      nodeScript.Go(petalCount, flowerID);
      this.nodes[index] = nodeT;
      this.anchors[index] = anchorT;
      this.nodeScripts[index] = nodeScript;
      this.flowers[index] = nodeT.Find("flower" + flowerID);
      this.buds[index] = nodeT.Find("Buds");
      this.decorationsS[index] = nodeObject.GetComponent<decorations>();
      ++index;
    }
    // After the loop nodeT is the last clone, which becomes the first far end for the tunnel end
    // and the particles.
    UnityEngine.Object.Destroy(this.myNode);
    this.tunnelEndS.Node(nodeT);
    this.particlesS.Node(nodeT);
    this.maxNode = this.nodes.Length - 1;
    this.farNode = this.maxNode;
    // The look node starts three ahead of camera node 0, so at least five nodes are needed for
    // lookNextNode index 4.
    this.lookNode = 3;
    this.lookNextNode = this.lookNode + 1;
    this.DataToAvatar();
    this.tunnelEndS.Init();
  }

  public virtual void DataToAvatar()
  {
    this.cameraNodeT = this.nodes[this.cameraNode];
    this.cameraAnchorT = this.anchors[this.cameraNode];
    this.lookNodeT = this.nodes[this.lookNode];
    this.lookNextNodeT = this.nodes[this.lookNextNode];
    this.travelS.Node(this.cameraNodeT, this.cameraAnchorT, this.lookNodeT, this.lookNextNodeT);
  }

  public virtual Transform[] GetAvatarData()
  {
    return new Transform[4]
    {
      this.cameraNodeT,
      this.cameraAnchorT,
      this.lookNodeT,
      this.lookNextNodeT
    };
  }

  public virtual void Arousal(bool on)
  {
    this.arousalFull = on;
    this.BounceBuds(on);
  }

  public virtual void MoveNode()
  {
    Transform movedNodeT = this.nodes[this.cameraNode];
    Transform farAnchorT = this.anchors[this.farNode];
    movedNodeT.position = farAnchorT.position;
    Quaternion rotation = farAnchorT.rotation;
    if (!this.arousalFull)
    {
      // Unless fully aroused, the far anchor's rotation is offset by the inverse of the aimer's
      // local rotation; an identity result falls back to the plain anchor rotation.
      Quaternion aimedRotation = Quaternion.Inverse(this.aimerT.localRotation) * farAnchorT.rotation;
      if (aimedRotation != Quaternion.identity)
        rotation = aimedRotation;
    }
    movedNodeT.rotation = rotation;
    // The moved node was at the old camera index and becomes the new farNode. With 10 nodes and
    // cameraNode 7 the result is camera 8, far 7, look 1 and next 2; cameraNode 9 wraps to 0 with
    // far 9.
    int newCameraNode = this.cameraNode < this.maxNode ? ++this.cameraNode : (this.cameraNode = 0);
    this.farNode = newCameraNode == 0 ? this.maxNode : this.cameraNode - 1;
    int ahead = this.cameraNode + 3;
    this.lookNode = ahead >= this.numberOfNodes ? ahead - this.numberOfNodes : ahead;
    this.lookNextNode = this.lookNode >= this.maxNode ? 0 : this.lookNode + 1;
    this.DataToAvatar();
    this.budFormS.BudFormation(movedNodeT);
    this.tunnelEndS.Node(movedNodeT);
    // Particles follow the node halfway around the ring; 10 nodes with camera 8 gives 13, which
    // wraps to 3.
    int index = this.cameraNode + this.numberOfNodes / 2;
    if (index >= this.numberOfNodes)
      index -= this.numberOfNodes;
    this.particlesS.Node(this.nodes[index]);
  }

  public virtual int GetNumberOfNodes()
  {
    return this.numberOfNodes;
  }

  public virtual Vector3 GetNodePosition(int ID)
  {
    return this.nodes[ID].localPosition;
  }

  public virtual void MoveNode(int ID, Vector3 offsetV)
  {
    // Offsets node ID's flower and buds together; Go found the flower by its flowerID name.
    Transform flower = this.flowers[ID];
    Transform bud = this.buds[ID];
    flower.localPosition = offsetV;
    bud.localPosition = offsetV;
  }

  public virtual void StageSet(int stage)
  {
    // stage is ignored; the decorations array is broadcast to this object and its children.
    this.BroadcastMessage("StartSparkle", this.decorationsS);
  }

  public virtual void BounceBuds(bool on)
  {
    foreach (node nodeS in this.nodeScripts)
      nodeS.Bounce(on);
  }

  public virtual void ClimaxIs(float climax)
  {
    foreach (node nodeS in this.nodeScripts)
      nodeS.ClimaxIs(climax);
  }

  public virtual void Update()
  {
    if (!this.flooding || Time.time <= this.myTime)
      return;
    this.FloodBuds();
    this.myTime = Time.time + 0.05f;
  }

  public virtual void Climax(bool on)
  {
    // The flood starts from the camera node, but FloodBuds advances before use, so the first node
    // flooded is the one after it.
    this.floodID = this.cameraNode;
    this.flooding = on;
  }

  public virtual void FloodBuds()
  {
    int nextID = this.floodID + 1;
    if (nextID < this.numberOfNodes)
      this.floodID = nextID;
    else
      this.floodID = 0;
    node node = this.nodeScripts[this.floodID];
    float budValue = -1f;
    // A fully aroused flood gives -1 on every node. Otherwise floodCounter, which Climax does not
    // reset, gives four nodes -0.5 before each -1.
    if (!this.arousalFull)
    {
      if (this.floodCounter > 3)
        this.floodCounter = 0;
      else
      {
        budValue = -0.5f;
        ++this.floodCounter;
      }
    }
    node.Buds(budValue, 0);
    // The flood stops when it reaches whatever cameraNode is at that moment, which is after one
    // lap if the camera has not moved.
    if (this.cameraNode != this.floodID)
      return;
    this.flooding = false;
  }
}
