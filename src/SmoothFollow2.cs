/*
 * Moves a follow camera behind whichever player character GameInfo.char_sel selects, turning
 * toward its heading and easing its height. Update picks the target and turns clicks or touches in
 * the middle of the screen into dh, the look-at height offset; OnGUI nudges dh with O and L.
 * LateUpdate then places the camera: overhead for the first 30 frames, low while the player's
 * die_time is above 0, and otherwise lifted when it sits just above the werewolf or the player. A
 * trigger contact freezes the position until the target is over 2.5 units away.
 */
using UnityEngine;
using System;

// A smooth follow travels a small distance behind the object it is following.
// The result is a delayed delivery of the follow-camera to the object resulting
// in a smooth camera motion.
[AddComponentMenu("Camera-Control/Smooth Follow")]
[System.Serializable]
public class SmoothFollow2 : MonoBehaviour {
	
	// The object we should be following.
	public Transform targetMale;
	public Transform targetFemale;
	
	/// <summary>
	/// Camera-to-target distance, updated each LateUpdate and readable by other scripts; it starts
	/// at 100.
	/// </summary>
	static public float dist = 100;

	// the distance in meters we should trail behind our followee.
	public float distance = 1.0f;

	public float height = 1.0f;
	
	/// <summary>
	/// Multiplied by Time.deltaTime as Lerp factors: at 60 fps rotationDamping 3 closes 5% of the
	/// angle gap per frame.
	/// </summary>
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;

	public PlayerMoveScript playerscript;

	public PlayerMoveScript_female playerscript_female;

    public lizardman_move lizardmanscript;
	
	/// <summary>
	/// Extra look-at height; a click or touch sets it outright, and each O or L key event moves it
	/// by 0.1.
	/// </summary>
	public float dh;

	public bool DesktopOS;

	public bool cam_stop;

	/// <summary>
	/// Frames of the opening overhead view, counted down in LateUpdate.
	/// </summary>
	public int start_time = 30;

	// モバイルでの対話操作用
	private float sx;
	private float sy;
    private float dx;
    private float dy;
    private float tx;
    private float ty;

	private Transform target;


	void OnGUI () {
		
		// キー入力
		Event e = Event.current;
		
		// キー入力処理
		if(e.isKey) {
			
			// キー名を取得
			string key = e.keyCode.ToString();

			// カメラの上下位置調整
			if( key.Equals("O") ) dh += 0.1f;
			if( key.Equals("L") ) dh -= 0.1f;
		}
	}

	void Update () { 
		// target is set here before LateUpdate, which later replaces it with the character object
		// found by name.
		if(GameInfo.char_sel == 0) target = targetMale;
		else target = targetFemale;
		if(SystemInfo.operatingSystem.Contains("Mac")||SystemInfo.operatingSystem.Contains("Win")) DesktopOS = true;
		if(DesktopOS){
			if(Input.GetMouseButtonDown(0)) {      // マウス入力があったとき
			    sx = Input.mousePosition.x;
		    	sy = Input.mousePosition.y;
		    	if(sx > 150 && sx < Screen.width - 150){
		    		// Click height relative to screen center sets dh: on a 640-pixel screen y =
		    		// 470 gives (470 - 320) / 150 = 1.0. Clicks within 150 pixels of either side
		    		// edge are ignored.
		    		dh = (sy - (float)Screen.height/2) / 150;
		    	}
		    }
		}else{
			Vector3 pos = new Vector3();
		    Touch[] touches = Input.touches;                    // 汎用型タッチ（タッチパネル）
		    foreach(Touch touch in touches){                    // 配列の数だけforで回す
		        pos = touch.position;                           // タッチの介入箇所を受け取る
		    	if(pos.x > 150 && pos.x < Screen.width - 150){
		    		// Touch uses divisor 100 and applies every frame a touch is held, with the
		    		// last qualifying touch winning.
		    		dh = (pos.y - (float)Screen.height/2) / 100;
		    	}
		    }
		}	
	}
	
	

	void LateUpdate () { 
		// Calculate the current rotation angles
		float wantedRotationAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;

			// distance rises 0.05 per frame and is capped at 1, so a smaller Inspector value
			// reaches 1 within 20 frames.
			distance += 0.05f;
		if(distance>1) distance=1;

        var relativeHeight = new Vector3();        
        if(start_time > 0) start_time--;
		relativeHeight = this.transform.position - target.position;	
		dist = relativeHeight.magnitude;
		// A stop from a trigger contact lasts until the camera is over 2.5 units from the target.
		if(cam_stop && dist>2.5) cam_stop = false;
		
			// LerpAngle takes the short way round: from 350 toward 10 it passes through 0.
			currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		// 高さを滑らかにする
		currentHeight = Mathf.Lerp (transform.position.y, wantedHeight + 0.2f, heightDamping * Time.deltaTime);

		Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);			
		// カメラ移動
		if(!cam_stop){
           	// The camera is put on the target and pulled back along the smoothed heading; the
           	// pullback doubles on stage 3 while the lizardman's dist is between 1 and 15.
           	this.transform.position = target.position;
        	if(GameInfo.stage==3 && lizardman_move.dist > 1 && lizardman_move.dist < 15){
        		this.transform.position -= currentRotation * Vector3.forward * distance * 2;
        	}else{
        		this.transform.position -= currentRotation * Vector3.forward * distance;
        	}
    	}
		
		// 注視点を上げる
        int die_time = 0;
        GameObject male_or_female = null;
        if(GameInfo.char_sel == 0){
        	male_or_female = GameObject.Find("adventurer");
            die_time = PlayerMoveScript.die_time;
        } else {
        	male_or_female = GameObject.Find("femaleWarrior");
            die_time = PlayerMoveScript_female.die_time;
        }

        // The named character object must exist in the scene, since its transform drives the
        // height and look-at steps below.
        target = male_or_female.transform;

        relativeHeight = this.transform.position - target.position;	

        // For the first 30 frames the camera rises to y = 8 and aims straight at the character.
        if(start_time>0){
    		Vector3 tpos = this.transform.position;
			tpos.y = 8.0f;
			this.transform.position = tpos;
			this.transform.LookAt(target.position);
        }else if(die_time>0){
    		Vector3 tpos = this.transform.position;
			tpos.y = 2;
			this.transform.position = tpos;
			this.transform.LookAt(target.position);
        }
        else{
        	GameObject werewolf = GameObject.Find("Werewolf_H_anims_split");
            Vector3 relativeWerewolf = this.transform.position - werewolf.transform.position;
            
            if(cam_stop){
	    		Vector3 tpos = this.transform.position;
				tpos.y = wantedHeight + 0.2f;
				this.transform.position = tpos;
			}else if(relativeWerewolf.y < 1.8 && (relativeWerewolf.x * relativeWerewolf.x + relativeWerewolf.z * relativeWerewolf.z) < 0.5){	
	    		Vector3 tpos = this.transform.position;
				tpos.y = werewolf.transform.position.y + 3;
				this.transform.position = tpos;
			}else if(relativeHeight.y < 1.8 && (relativeHeight.x * relativeHeight.x + relativeHeight.z * relativeHeight.z) < 0.5){	
	    		Vector3 tpos = this.transform.position;
				tpos.y = target.position.y + 2;
				this.transform.position = tpos;
	    	}else{
	    		Vector3 tpos = this.transform.position;
				tpos.y = currentHeight;
				this.transform.position = tpos;
	    	}
			if(GameInfo.stage==3 && lizardman_move.dist > 1 && lizardman_move.dist < 15){
				// ３面の時のlook_at.height を上げる処理(lookatの高さ調整)
            	transform.LookAt(target.position + currentRotation * Vector3.forward * distance * 2 + new Vector3(0, dh + 1.6f, 0));
			}else{
            	// The look point lies 2 * distance ahead of the target along the heading, raised
            	// by dh + 0.6 (dh + 1.6 on stage 3).
            	transform.LookAt(target.position + currentRotation * Vector3.forward * distance * 2 + new Vector3(0, dh + 0.6f, 0));
        	}
        }
	}

	/// <summary>
	/// Any trigger contact on the camera sets cam_stop.
	/// </summary>
	void OnTriggerEnter () {
		cam_stop = true;
	}
}
