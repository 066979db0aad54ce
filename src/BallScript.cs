/*
 * A ball on the field that grows in two stages: a quick pop-in, then a slow growth with age. It
 * carries a weapon object for its lifetime and swaps sprites for hover and for commander mode.
 * Growth runs only while the inherited scaled flag is set, and the sprites come from arrays on the
 * controller.
 */
using UnityEngine;

public class BallScript : FieldObject{
	private float speed=2;
	private bool initialized;
	public float xScaleMultipler=1;
	public float yScaleMultipler=1;
	public float cachedXScale;
	public float cachedYScale;
	public int randomSpriteNumber;
	public bool mouseover;
	public int timeLeft=4;
	public bool onAcid;
	public bool spriteSet;
	
	public float minScale=0.7f;
	public float maxScale=1.2f;
	public float currentScale;
	public float growTime=8;
	public float age;
	public float initialScale;
	public bool initScaleSaved=false;
	public bool growFinished;
	
	public float minGrowScale=0.1f;
	public float maxGrowScale;
	public float currentGrowScale;
	public float startGrowTime=0.05f;
	public float growAge;
	public float initialGrowScale;
	public bool initGrowScaleSaved=false;
	
	public bool commander;
	
	public GameObject weapon;
	
	/// <summary>
	/// maxGrowScale equals minScale, so the pop-in ends at the size where the growth with age
	/// begins.
	/// </summary>
	public BallScript(){
		currentScale=minScale;
		maxGrowScale=minScale;
		currentGrowScale=minGrowScale;
	}
	
	public virtual void Awake(){
		print("ball awake");
		GetAccessGrid();
		GridAlign();
		// CreateWeapon reads controller.weaponPrefab, so controller must already be set when Awake
		// reaches this line.
		CreateWeapon();
		depthLayer=14;
		cachedXScale=transform.localScale.x;
		cachedYScale=transform.localScale.y;
	}

	/// <summary>
	/// Drops the weapon and raises depthLayer from 14 to 16.
	/// </summary>
	public virtual void Commander(){
		Destroy(weapon);
		print("commander");
		((SpriteRenderer)gameObject.GetComponent(typeof(SpriteRenderer))).sprite=controller.ballCommanderPicture;
		commander=true;
		depthLayer=16;
	}
	public virtual void CreateWeapon(){
		weapon=(GameObject)GameObject.Instantiate(controller.weaponPrefab,transform.position,transform.rotation);
		((WeaponScript)weapon.GetComponent(typeof(WeaponScript))).owner=gameObject;
	}
	
	public virtual void Update(){
		if(!commander){
			// OnMouseOver sets mouseover and LateUpdate clears it, so the hover sprite shows only
			// in frames where the pointer is over the ball.
			if(mouseover){
				((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).sprite=controller.ballPictureUp[randomSpriteNumber];
			}else{
				((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).sprite=controller.ballPicture[randomSpriteNumber];
			}
		}
	}
	
	public virtual void LateUpdate () {
		if(scaled==true){
			if(growFinished==true){
				ScaleToAge();
			}else{
				InitialGrow();
			}
		}
		GetSpriteFromController();
		mouseover=false;
	}
	
	public virtual void GetSpriteFromController(){
		if(!commander){
			if(accessedController==true && !spriteSet){
				spriteSet=true;
				// Integer Random.Range excludes its upper bound, so the index is valid for
				// ballPicture. Update also uses it on ballPictureUp, which must be at least as
				// long.
				randomSpriteNumber=(int)Mathf.Floor(Random.Range(0,controller.ballPicture.Length));
				((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).sprite=controller.ballPicture[randomSpriteNumber];
			}
		}else{
			if(mouseover){
				((SpriteRenderer)gameObject.GetComponent(typeof(SpriteRenderer))).sprite=controller.ballCommanderPictureUp;
			}else{
				((SpriteRenderer)gameObject.GetComponent(typeof(SpriteRenderer))).sprite=controller.ballCommanderPicture;
			}
		}
	}
	
	public virtual void OnMouseOver(){
		mouseover=true;
	}
	
	public virtual void InitialGrow(){
		if(!initScaleSaved){
			initScaleSaved=true;
			initialScale=transform.localScale.x;
			cachedXScale=initialScale;
		}
		if(growAge>startGrowTime){
		}else{
			// The factor rises linearly from minGrowScale toward maxGrowScale over startGrowTime.
			// Halfway, at 0.025 of 0.05 seconds, it gives 0.1 + 0.6 * 0.5 = 0.4 times the initial
			// scale. Y is copied from X so both axes stay equal.
			float deltaScale = maxGrowScale-minGrowScale;
			growAge+=Time.deltaTime;
			float tempTime=startGrowTime/growAge;
			float tempSize=deltaScale/tempTime;
			float growSize=minGrowScale+tempSize;
			float tempBallScale=initialScale*growSize;
			Vector3 newScale=transform.localScale;
			newScale.x=tempBallScale;
			transform.localScale=newScale;
			
			float newYScale=transform.localScale.x;
			Vector3 newYScales=transform.localScale;
			newYScales.y=newYScale;
			transform.localScale=newYScales;
			
			// With the default values, tempSize exceeds maxGrowScale - 0.1 only once growAge
			// passes startGrowTime, which ends the pop-in.
			if(tempSize>maxGrowScale-0.1f){
				growFinished=true;
			}
		}
	}
	
	public virtual void ScaleToAge(){
		if(!initScaleSaved){
			initScaleSaved=true;
			initialScale=transform.localScale.x;
			cachedXScale=initialScale;
		}
		if(age>growTime){
		}else{
			// Uses the same linear curve, from minScale to maxScale over growTime, with separate X
			// and Y multipliers. At age 4 of 8 seconds the factor is 0.7 + 0.5 * 0.5 = 0.95.
			float deltaScale = maxScale-minScale;
			age+=Time.deltaTime;
			float tempTime=growTime/age;
			float tempSize=deltaScale/tempTime;
			float growSize=minScale+tempSize;
			float tempBallScale=initialScale*growSize*xScaleMultipler;
			Vector3 newScale=transform.localScale;
			newScale.x=tempBallScale;
			transform.localScale=newScale;
			
			float newYScale=initialScale*growSize*yScaleMultipler;
			Vector3 newYScales=transform.localScale;
			newYScales.y=newYScale;
			transform.localScale=newYScales;
		}
	}
	
	/// <summary>
	/// Each call while onAcid is set costs one of timeLeft; with the default of 4, the fourth call
	/// destroys the ball.
	/// </summary>
	public virtual void TurnOnAcid(){
		if(onAcid==true){
			timeLeft--;
			PlaySound("acid_hurt",true);
			if(timeLeft==0){
				PlaySound("acid_kill",true);
				Destroy(gameObject);
			}
		}
	}
	
	/// <summary>
	/// The weapon is a separate object, so it is removed together with the ball.
	/// </summary>
	public virtual void OnDestroy() {
		Destroy(weapon);
	}
	
	public virtual void OnGUI(){
		
	}
}
