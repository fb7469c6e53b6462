/*
 * Turns kinematic, joint-linked pieces into free physics bodies when an explosion reaches them.
 * Each node registers itself in the Children list of the DestroyableNode on the body its
 * FixedJoint connects to. Rigidize frees a node, unparents it, raises OnExplosion and recurses
 * through that list, so breaking one node frees everything hanging from it. OnDestroy takes the
 * node back out of its parent's list.
 */
using UnityEngine;
using System.Collections.Generic;

public class DestroyableNode : RoadProp 
{
	//$$ start nonstatic
	#region Unity overrides
	
	protected override void Update()
	{
		base.Update();
		// A freed node is unparented in any frame it finds a parent, so it never moves with a
		// hierarchy while it is simulated.
		if(!GetComponent<Rigidbody>().isKinematic && transform.parent != null)
		{
			transform.parent = null;
		}
	}
	#endregion
	
	#region Enemy overrides
	
	public override void ExplosionInVicinity(Vector3 _ExplosionPosition, float _ExplosionForce, float _ExplosionRadius)
	{
		// Rigidize comes first because AddExplosionForce has no effect on a kinematic body.
		Rigidize();
		GetComponent<Rigidbody>().AddExplosionForce(_ExplosionForce, _ExplosionPosition, _ExplosionRadius);
	}
	protected override void Start()
	{
		base.Start();
		// The joint sits on this node's own object, and its connected body must carry a
		// DestroyableNode to accept the registration.
		if(GetComponent<Rigidbody>().GetComponent<FixedJoint>() != null)
		{
			GetComponent<Rigidbody>().GetComponent<FixedJoint>().connectedBody.GetComponent<DestroyableNode>().Children.Add(this);
		}
	}
	#endregion
	
	//$$ start overridable
	#region Overrides
	public void Rigidize()
	{
		// The isKinematic check ends the recursion: a node that is already free is skipped, so
		// OnExplosion fires once per node and a child reached twice is processed once.
		if(GetComponent<Rigidbody>().isKinematic)
		{
			if(OnExplosion != null)
			{
				OnExplosion(this, null);
			}
			GetComponent<Rigidbody>().isKinematic = false;
			transform.parent = null;
			if(Children != null)
			{
				foreach(DestroyableNode des in Children)
				{
					des.Rigidize();
				}
			}
		}
	}
	
	/// <summary>
	/// Frees only this node, without raising OnExplosion or visiting Children. It then sets the
	/// given velocity and a random angular velocity from RandomVectorInRange(-35, 35).
	/// </summary>
	public void Rigidize(Vector3 _Vel)
	{
		if(GetComponent<Rigidbody>().isKinematic)
		{
			GetComponent<Rigidbody>().isKinematic = false;
			transform.parent = null;
			if(_Vel.magnitude > 0.0f)
			{
			}
			GetComponent<Rigidbody>().velocity = _Vel;
			GetComponent<Rigidbody>().angularVelocity = JabMath.RandomVectorInRange(-35.0f, 35.0f);
		}
	}
	
	protected override void OnDestroy()
	{
		base.OnDestroy();
		// Both the joint and its connected body must exist, because the parent node may already be
		// gone when this one is destroyed.
		if(GetComponent<Rigidbody>().GetComponent<FixedJoint>() != null 
			&& GetComponent<Rigidbody>().GetComponent<FixedJoint>().connectedBody != null)
		{
			GetComponent<Rigidbody>().GetComponent<FixedJoint>().connectedBody.GetComponent<DestroyableNode>().Children.Remove(this);
		}
	}
	
	void BlowAwayNode(Vector3 _ExplosionPos, float _Force, float _Radius)
	{
		// Frees the joint-registered Children and the DestroyableNodes that are direct transform
		// children, pushes each with the same explosion, then destroys this node.
		DestroyableNode[] childrenDestroyables = transform.GetComponentsInChildren<DestroyableNode>();
		foreach(DestroyableNode des in Children)
		{
			des.transform.parent = null;
			des.Rigidize();
			des.GetComponent<Rigidbody>().AddExplosionForce(_Force, _ExplosionPos, _Radius);
		}
		
		// GetComponentsInChildren also returns this node and deeper descendants; the parent check
		// keeps only direct children.
		foreach(DestroyableNode des in childrenDestroyables)
		{
			if(des.transform.parent == transform)
			{
				des.transform.parent = null;
				des.Rigidize();
				des.GetComponent<Rigidbody>().AddExplosionForce(_Force, _ExplosionPos, _Radius);
			}
		}
		Destroy(gameObject);
	}
	
	void BlowAwayNode(Vector3 dir)
	{
		DestroyableNode[] childrenDestroyables = transform.GetComponentsInChildren<DestroyableNode>();
		
		foreach(DestroyableNode des in childrenDestroyables)
		{
			des.transform.parent = null;
			des.Rigidize(dir);
		}
		Destroy(gameObject);
	}
	
	public void OnTriggerEnter(Collider _Col)
	{
		if(_Col.name == "Horn")
		{
		}
	}
	#endregion
	#region Properties
	#endregion
	
	//$$ start Exclude from code generation
	#region Fields
	public List<DestroyableNode> Children = new List<DestroyableNode>();
	public bool PlayerCanDestroy = true;
	#endregion
	
	#region Properties
	#endregion
	
	#region Events
	/// <summary>
	/// Raised by Rigidize() with this node and null, just before the node leaves kinematic mode.
	/// </summary>
	public JabJect.EventOccured OnExplosion;
	#endregion
	
	#region GameObject refereces
	#endregion
	
	#region Singleton references
	#endregion
	
	#region Component references
	#endregion
}
