/*
 * Spawns shotgun target markers from a prefab and holds the shotgun aim-and-radius upgrade
 * fraction that every ShotgunTarget reads each physics step. The fraction is read from
 * GameSettings at start and again on game reset and on return to the main menu. The camera on this
 * object copies the game camera's field of view every frame.
 */
using UnityEngine;

public class ShotgunTargetManager : JabSingleton<ShotgunTargetManager> 
{
	public ShotgunTarget Target;
	
	public float UpgradeProp{get;private set;}
	
	protected void Start()
	{
		JabSingleton<GameManager>.Instance.OnGameReset += OnReset;
		JabSingleton<GameManager>.Instance.OnMainMenu += OnReset;
		UpgradeProp = JabSingleton<GameSettings>.Instance.GetUpgradeProp(UpgradeTypes.UpgradeEnum.ShotgunAimAndRadius);
	}
	
	private void OnReset(JabJect j, object o)
	{
		UpgradeProp = JabSingleton<GameSettings>.Instance.GetUpgradeProp(UpgradeTypes.UpgradeEnum.ShotgunAimAndRadius);
	}
	
	
	public ShotgunTarget AddTarget(GameObject o, Vector3 localoffset)
	{
		// Markers are not tracked here. Each one removes itself when hit, and the caller keeps the
		// returned reference.
		ShotgunTarget toRet = GameObject.Instantiate(Target.gameObject).GetComponent<ShotgunTarget>();
		toRet.Target = o;
		toRet.LocalOffset = localoffset;
		return toRet;
	}
	
	protected void Update()
	{
		// Copies both field-of-view properties from the game camera so this camera's view matches
		// it.
		GetComponent<Camera>().fieldOfView = JabSingleton<GameCam>.Instance.GetComponent<Camera>().fieldOfView;
		GetComponent<Camera>().fov = JabSingleton<GameCam>.Instance.GetComponent<Camera>().fov;
	}
	
	
	
}
