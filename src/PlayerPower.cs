using UnityEngine;

public class PlayerPower : MonoBehaviour {
	
	// put 4 objects that forms player object
	public GameObject[] PlayerObjects;
	// it is invisible material (used when player is invisible)
	public Material invisibleMaterial;
	//normal material
	public Material originalMaterial;
	
	// It has reference to Script that control's the player at movement
	public CarScript _CarScript;
	// How long can the shield / stealth / invisibility last
	public float _ShieldDuration = 5;
	// How Many Warning Indicator can shield give
	public int ShieldWarnings = 10;
	float warningInterval = 0.1f;
	public GameObject _ShieldPrefab;
	public Vector3 _ShieldOffset;
	
	GameObject mShield;

	float count; // count used to blink the shield
	float shieldTime; // how long the shield has been on
	int warningLeft;
	bool mbInvisible;
	bool mbShieldDepleted;
	bool mbShieldStateOn = true;
	
	
	// Use this for initialization
	void Start () {
		for(int x = 0; x < PlayerObjects.Length; x++)
		{
			PlayerObjects[x].renderer.sharedMaterial = originalMaterial;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(mbInvisible && !mbShieldDepleted)
		{
			shieldTime += Time.deltaTime;
			if(shieldTime >= _ShieldDuration)
			{
				onPowerButton();
			}
		}
		if(mbShieldDepleted && warningLeft > 0)
		{
			count += Time.deltaTime;
			if(count >= (warningInterval * warningLeft/2))
			{
				count = 0;
				mbShieldStateOn = !mbShieldStateOn;
				playerSetVisible(mbShieldStateOn);
				warningLeft--;
			}
		}
		else if(mbShieldDepleted)
		{
			count = 0;
			mbShieldStateOn = !mbShieldStateOn;
			playerShieldEnable (false);
			warningLeft = 0;
		}
	}
	
	// call the this method when player has power up
	private void playerShieldEnable(bool pEnable)
	{
		mbInvisible = pEnable;
		_CarScript.Invisible = pEnable;
		
		if(mbInvisible)
		{
			shieldTime = 0;
			if( mShield == null)
			{
				mShield = Instantiate(_ShieldPrefab, 
				 					_CarScript.gameObject.transform.position + _ShieldOffset, 
					 				Quaternion.identity) as GameObject;
				mShield.transform.parent = _CarScript.gameObject.transform;
			}
			playerSetVisible(false);
		}
		else
		{
			mbShieldDepleted = false;
			playerSetVisible(true);
			if(mShield != null)
			{
		 		Destroy(mShield);
				mShield = null;
			}
		}
	}
	
	// Enable / disable visibility of player 
	private void playerSetVisible(bool pbVisible)
	{
		if(pbVisible)
		{
			mbInvisible = !pbVisible;
			for(int x = 0; x < PlayerObjects.Length; x++)
			{
				PlayerObjects[x].renderer.sharedMaterial = originalMaterial;
			}
		}
		else
		{
			mbInvisible = !pbVisible;
			for(int x = 0; x < PlayerObjects.Length; x++)
			{
				PlayerObjects[x].renderer.sharedMaterial = invisibleMaterial;
			}
		}
	}
	
	// when user presses on power button
	public void onPowerButton()
	{
		if(!mbShieldDepleted)
		{
			if(!mbInvisible)
			{
				// turn the shield / stealth on
				playerShieldEnable(true);
			}
			else
			{
				// player press power button before shield is completely depleted
				mbShieldStateOn = true;
				mbShieldDepleted = true;
				warningLeft = ShieldWarnings;
			}
		}
	}
	
}
