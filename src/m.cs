using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class m : MonoBehaviour
{
	public Transform columnPartsT;
	Renderer[] columnR;
	public virtual void Start()
	{
	}
	
	public virtual void EnterFlower()
	{
	}
}
