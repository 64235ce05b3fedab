/*
 * Drives the female player character when GameInfo.char_sel is 1, and parks it out of play at y =
 * -100 otherwise. Update reads the on-screen buttons by mouse or touch, and the keyboard axes on
 * desktop. It then turns and moves the CharacterController, plays sword, block, idle and death
 * animations, flies the fire spell and counts down damage and death frames. OnGUI reads letter
 * keys into the same static action flags and paints a red overlay. The static fields, such as
 * die_time, which SmoothFollow2 reads, keep their values across scene loads, so Start clears some
 * of them.
 */
using UnityEngine;

[RequireComponent(typeof(CharacterController))]
[System.Serializable]
public class PlayerMoveScript_female : MonoBehaviour {
	
	/// <summary>
	/// Keyboard forward multiplier: Update lowers it by 0.1 each frame, never below 0, and sets it
	/// to 3 while a movement key is held, so it fades to 0 about 30 frames after release.
	/// </summary>
	public float speed = 0;
	/// <summary>
	/// Degrees per second at full deflection; on-screen turn zones scale it by (x - 60) / 60, the
	/// keyboard by the Horizontal axis.
	/// </summary>
	public float rotatationSpeed = 200;
	public float jumpSpeed = 0.1f;
	private float curSpeed = 0;
	
	public GUIStyle labelStyle;
	private Vector3 moveDirection = Vector3.zero;

	public float gravity;

	public bool DesktopOS;

	public GameObject blob;

	/// <summary>
	/// Frames spent standing still; the idle animation is cross-faded once it passes
	/// idle_count_max. Attack input sets it to -60, holding off the idle pose 60 frames longer.
	/// </summary>
	public int idle_count;

    public Texture2D RedTexture;

    static public bool attack;      // 攻撃するかどうか
    static public bool attacking;   // 攻撃中かどうか
    static public bool protecting;
    static public bool obstacle;    // 障害物
    public int attack_time;
    /// <summary>
    /// Chooses the clip through getAttackString: 4 is blocking, the other modes are strikes or a
    /// stance.
    /// </summary>
    public int attack_mode;

    static public bool protect;     // 防御するかどうか
    static public bool die;         // 死んでいるかどうか
    /// <summary>
    /// Frames since death began, 0 when not dying; at 3 the death clip and sound start, and past
    /// 150 the run ends.
    /// </summary>
    static public int die_time;
    public int die_mode;

    public ParticleEmitter sparkEmitter2;

    static public int damage;       // ダメージ

    static public int power = 100;  // プレイヤーのパワー
    static public int health = 60;  // プレイヤーの体力

    public Light myLight;

    /// <summary>
    /// Vertical offset for the on-screen buttons, 30 on screens taller than 320 pixels and 0
    /// otherwise; the move and attack row shifts by 3 * h_delta, the fire and block row by 2 *
    /// h_delta.
    /// </summary>
    public int h_delta;

    public AudioClip deathSound;

    /// <summary>
    /// Fire spell state: fire_on while a flight is in progress, fire_pos and fire_forward captured
    /// at cast time, fire_count as the frame counter of the flight.
    /// </summary>
    public bool fire_on;
    public Vector3 fire_pos;
    public Vector3 fire_forward;
    public int fire_count;
    /// <summary>
    /// Current fire position for other scripts to read; it starts 100 units below the ground and is
    /// only updated from the fourth frame of a flight.
    /// </summary>
    static public Vector3 fire_pos_now = new Vector3(0,-100,0);
    /// <summary>
    /// Still frames before the idle animation; Update sets it to 30 on desktop, otherwise the
    /// Inspector value stays.
    /// </summary>
    public int idle_count_max;

    // 起動時の処理
    void Awake (){
    	
    	// ハイスコア読み込み
		GameInfo.hi_score = PlayerPrefs.GetInt("hi_score");
		// 前回のステージ読み込み
		GameInfo.last_stage = PlayerPrefs.GetInt("last_stage");
		
		// PlayerPrefs.GetInt returns 0 for a key never saved, so a first run starts with hi_score
		// and last_stage at 0; both are written back when a death sequence ends.
		GameInfo.SetLight();
    }
    
    /// <summary>
    /// Letter keys: Z, X, C, V, N and M start modes 0-3, 5 and 6, B blocks with mode 4 and L starts
    /// the death sequence; nothing is read while dead. Event.isKey is true for key-down and key-up
    /// events alike, so releasing a key sets the flags again.
    /// </summary>
    void OnGUI () {
    	
    	// スクリーンサイズ
    	int screenwidth  = Screen.width;
    	int screenheight = Screen.height;
    	
		// キー入力
		Event e = Event.current;
		
		// キー入力処理
		if(e.isKey && !die) {
			
			// キー名を取得
			string key = e.keyCode.ToString();
			
			// 剣の攻撃
			if( key.Equals("Z") ){
				// attack asks Update to start the clip once, attacking keeps it tracked until it
				// ends, and clearing protect lets a strike cancel a block.
				attack_mode = 0;
				attack = true;
				protect = false;
				attacking = true;
			}
			if( key.Equals("X") ){
				attack_mode = 1;
				attack = true;
				protect = false;
				attacking = true;
			}
			if( key.Equals("C") ){
				attack_mode = 2;
				attack = true;
				protect = false;
				attacking = true;
				
			}
			if( key.Equals("V") ){
				attack_mode = 3;
				attack = true;
				protect = false;
				attacking = true;
			}
			// 防御
			if( key.Equals("B") ){
				// attack stays false, so this key alone does not start the swordBlocking clip in
				// Update.
				attack_mode = 4;
				attack = false;
				protect = true;
				protecting = true;
			}
			// 特殊技
			if( key.Equals("N") ){
				attack_mode = 5;
				attack = true;
				protect = false;
				attacking = true;
			}
			if( key.Equals("M") ){
				attack_mode = 6;
				attack = true;
				protect = false;
				attacking = true;
			}
			// 死に
			if( key.Equals("L") ){
				// Update runs the death sequence from whatever die_time holds.
				die = true;
				protect = false;
				attacking = true;
			}
		}
        // Update clears screen_red each frame and sets it again on every death frame, so for this
        // character the overlay covers the screen through the whole death sequence.
        if(GameInfo.screen_red && GameInfo.char_sel == 1) GUI.DrawTexture(new Rect(0, 0, screenwidth, screenheight), RedTexture);
    }

    // Playerを動かす
    void Update () {
    	// turning and walking record whether any input moved the character this frame; they gate
    	// the idle countdown and lower the attack clip's weight. mx is a turn rate in degrees per
    	// second, my a forward amount.
    	bool turning = false;
    	bool walking = false; 
		
		Vector3 pos;
		
		float mx = 0;
		float my = 0;
		
		// スクリーンサイズ
    	int screenwidth  = Screen.width;
    	int screenheight = Screen.height;

        // With another character selected this one is parked 100 units down and the rest of Update
        // is skipped.
        if(GameInfo.char_sel != 1) {
            pos = transform.position;
            pos.y = -100;
            transform.position = pos;
        } else {
            // The action flags start cleared on a frame with no key or button held. The keys set
            // them in OnGUI, which runs after Update, so they are kept while one is held.
            GameInfo.stage_loading = false;
            if(!Input.anyKey) {
                attack = false;
                attacking = false;
                protecting = false;
                protect = false;
            }
            // While dungeon_back is set the player is snapped to (7.8, 2.2, -48.6). The z test
            // runs before the snap, so the first frame moves the player and the next finds z =
            // -48.6 inside [-50, -45] and clears the flag.
            if(GameInfo.dungeon_back) {
                if(transform.position.z >= -50) if(transform.position.z <= -45) GameInfo.dungeon_back = false;
                pos = transform.position;
                pos.x = 7.8f;
                transform.position = pos;
                pos = transform.position;
                pos.y = 2.2f;
                transform.position = pos;
                pos = transform.position;
                pos.z = -48.6f;
                transform.position = pos;
            }
            GameInfo.screen_red = false;
            // DesktopOS is only set true here, from the OS name; it selects mouse and keyboard
            // over touch and enables the Escape, Jump and axis controls.
            if(SystemInfo.operatingSystem.Contains("Mac")||SystemInfo.operatingSystem.Contains("Win")){
                DesktopOS = true;
                idle_count_max = 30;
            }

            // Score wraps to 0 once it exceeds 999999.
            if(GameInfo.score > 999999) GameInfo.score = 0;


            // ダメージ中は対応するエミッターを発生させる
            if(damage > 0) {
                // damage counts frames: each frame it is positive the sparks run (not while dead)
                // and it drops by 1, so damage = 20 gives 20 frames of sparks and knockback.
                if(!die) sparkEmitter2.emit = true;
                else sparkEmitter2.emit = false;
                damage--;
            } else sparkEmitter2.emit = false;


            // プレイヤーの向いている方向に障害物があるかどうか
            Ray ray = new Ray(transform.position, transform.forward);  // 前方向にRayを飛ばす
            RaycastHit rayhit = new RaycastHit();        // 当たったものの情報（位置・オブジェクト情報など）
            // obstacle is true when any collider lies within 1.5 units straight ahead of the
            // player's pivot.
            if (Physics.Raycast(ray, out rayhit, 1.5f)){ // Rayを遮るものがある場合に値を返す
                obstacle = true;
            } else obstacle = false;


            // 〓スマホ操作〓
            if(!die) {
                if(DesktopOS){
                    // On desktop the buttons respond every frame the left mouse button is held;
                    // mouse y counts up from the bottom of the screen.
                    if(Input.GetMouseButton(0)) {                           // マウス入力があったとき
                        //左サイド判定コード_Start_____________________
                        pos.x = Input.mousePosition.x;
                        pos.y = Input.mousePosition.y;
                        // Forward zone: x 30-90, y from H - 210 - 3h to H - 130 - 3h, where my
                        // runs from 0 to 8. With H = 640 and h = 30 the zone is y 340-420, and y =
                        // 380 gives my = 4, moving 4 * 0.02 = 0.08 units per frame.
                        if(pos.x > 30 && pos.x < 90 && pos.y > screenheight - 210 - h_delta * 3 && pos.y < screenheight - 130 - h_delta * 3){
                            walking = true;
                            my = (pos.y - screenheight + 210 + h_delta * 3) / 10;
                            animation.CrossFade("run");
                            idle_count = 0;
                        }
                        // Backward zone directly below, y from H - 270 - 3h to H - 210 - 3h; the
                        // same formula gives my from -6 to 0, so the character backs up.
                        if(pos.x > 30 && pos.x < 90 && pos.y > screenheight - 270 - h_delta * 3 && pos.y < screenheight - 210 - h_delta * 3){
                            walking = true;
                            my = (pos.y - screenheight + 210 + h_delta * 3) / 10;
                            animation.CrossFade("run");
                            idle_count = 0;
                        }
                        // Turn zones share one row: x 0-50 gives a negative rate (x = 30 gives
                        // -100 with rotatationSpeed 200), x 70-140 a positive one (x = 120 gives
                        // 200).
                        if(pos.x > 0 && pos.x < 50 && pos.y > screenheight - 240 - h_delta * 3 && pos.y < screenheight - 160 - h_delta * 3){
                            turning = true;
                            mx = (pos.x - 60) / 60 * rotatationSpeed;
                            animation.CrossFade("run");
                            idle_count = 0;
                        }
                        if(pos.x > 70 && pos.x < 140 && pos.y > screenheight - 240 - h_delta * 3 && pos.y < screenheight - 160 - h_delta * 3){
                            turning = true;
                            mx = (pos.x - 60) / 60 * rotatationSpeed;
                            animation.CrossFade("run");
                            idle_count = 0;
                        }
                        //左サイド判定コード_End_______________________
                        //右サイド判定コード_Start_____________________
                        if(pos.x > 10 && pos.x < 110 && pos.y > screenheight - 130 - h_delta * 2 && pos.y < screenheight - 50 - h_delta * 2){
                            // Casting needs the scroll and no flight in progress, and costs 10
                            // health; with health at 10 or less the position is recorded but no
                            // fire is launched.
                            if(GameInfo.has_scroll && !fire_on) {
                                fire_pos = transform.position;
                                fire_pos.y = 0.5f;
                                fire_forward = transform.forward;
                                if(health > 10) {
                                    fire_on = true;
                                    health -= 10;
                                }
                            }
                        }else if(pos.x > screenwidth - 110 && pos.x < screenwidth - 10 && pos.y > screenheight - 130 - h_delta * 2 && pos.y < screenheight - 50 - h_delta * 2){
                            // attack is set so Update plays swordBlocking, while attacking stays
                            // false.
                            attack_mode = 4;
                            attack = true;
                            attacking = false;
                            protect = true;
                            protecting = true;
                        }else if(pos.x > screenwidth - 110 && pos.x < screenwidth - 10 && pos.y > screenheight - 240 - h_delta * 3 && pos.y < screenheight - 160 - h_delta * 3){
                            // Leaving block mode 4 for mode 0 makes this button strike; any other
                            // mode is kept, so the last letter key chosen still picks the strike.
                            if(attack_mode == 4) attack_mode = 0;
                            attack = true;
                            protect = false;
                            attacking = true;
                            idle_count = -60;
                        }
                        // The 69 by 69 pixel top-left corner returns to the title scene.
                        if(pos.x < 69 && pos.y > screenheight - 69) Application.LoadLevel("TitleScene");
                        //右サイド判定コード_End_______________________
                    }
                    // Right Shift holds block and Left Shift casts fire, matching the on-screen
                    // buttons.
                    if(Input.GetKey(KeyCode.RightShift)){
                        attack_mode = 4;
                        attack = true;
                        attacking = false;
                        protect = true;
                        protecting = true;
                    }
                    if(Input.GetKey(KeyCode.LeftShift) && GameInfo.has_scroll && !fire_on){
                        fire_pos = transform.position;
                        fire_pos.y = 0.5f;
                        fire_forward = transform.forward;
                        if(health > 10) {
                            fire_on = true;
                            health -= 10;
                        }
                    }
                }else{
                    // Each touch runs the same zone tests, so a later touch overwrites my or mx
                    // set by an earlier one.
                    Touch[] touches = Input.touches;                    // 汎用型タッチ（タッチパネル）
                    foreach(Touch touch in touches){                    // 配列の数だけforで回す
                        pos = touch.position;                           // タッチの介入箇所を受け取る

                        if(pos.x > 30 && pos.x < 90 && pos.y > screenheight - 210 - h_delta * 3 && pos.y < screenheight - 130 - h_delta * 3){
                            walking = true;
                            my = (pos.y - screenheight + 210 + h_delta * 3) / 10;
                            animation.CrossFade("run");
                            idle_count = 0;
                        }
                        if(pos.x > 30 && pos.x < 90 && pos.y > screenheight - 270 - h_delta * 3 && pos.y < screenheight - 210 - h_delta * 3){
                            walking = true;
                            my = (pos.y - screenheight + 210 + h_delta * 3) / 10;
                            animation.CrossFade("run");
                            idle_count = 0;
                        }
                        if(pos.x > 0 && pos.x < 50 && pos.y > screenheight - 240 - h_delta * 3 && pos.y < screenheight - 160 - h_delta * 3){
                            turning = true;
                            mx = (pos.x - 60) / 60 * rotatationSpeed;
                            animation.CrossFade("run");
                            idle_count = 0;
                        }
                        if(pos.x > 70 && pos.x < 140 && pos.y > screenheight - 240 - h_delta * 3 && pos.y < screenheight - 160 - h_delta * 3){
                            turning = true;
                            mx = (pos.x - 60) / 60 * rotatationSpeed;
                            animation.CrossFade("run");
                            idle_count = 0;
                        }

        
                        // These buttons act only on the frame a touch begins, while the movement
                        // zones act on every frame a touch is held.
                        if(touch.phase == TouchPhase.Began){
                            if(pos.x > 10 && pos.x < 110 && pos.y > screenheight - 130 - h_delta * 2 && pos.y < screenheight - 50 - h_delta * 2){
                                if(GameInfo.has_scroll && !fire_on) {
                                    fire_pos = transform.position;
                                    fire_pos.y = 0.5f;
                                    fire_forward = transform.forward;
                                    if(health > 10) {
                                        fire_on = true;
                                        health -= 10;
                                    }
                                }
                            }else if(pos.x > screenwidth - 110 && pos.x < screenwidth - 10 && pos.y > screenheight - 130 - h_delta * 2 && pos.y < screenheight - 50 - h_delta * 2){
                                attack_mode = 4;
                                attack = true;
                                attacking = false;
                                protect = true;
                                protecting = true;
                            }else if(pos.x > screenwidth - 110 && pos.x < screenwidth - 10 && pos.y > screenheight - 240 - h_delta * 3 && pos.y < screenheight - 160 - h_delta * 3){
                                if(attack_mode == 4) attack_mode = 0;
                                attack = true;
                                protect = false;
                                attacking = true;
                                idle_count = -60;
                            }
                            if(pos.x < 69 && pos.y > screenheight - 69) Application.LoadLevel("TitleScene");
                        }
                    }
                } 
            }
            // 前進、後進制御
            speed = speed - 0.1f;                            // 惰性を強める
            if (speed < 0) speed = 0;                        // 逆に進まないように
            
            // The keyboard rate adds to any on-screen rate; Rotate scales the sum by
            // Time.deltaTime.
            if(DesktopOS && !die) mx += Input.GetAxis("Horizontal") * rotatationSpeed;

            transform.Rotate(0, mx * Time.deltaTime, 0);     // 左右回転
            
            // speed has already lost 0.1 this frame, so while a key is held it is 3 - 0.1 = 2.9
            // here and Vertical = 1 gives my = 2.9.
            if(DesktopOS && !die) my += Input.GetAxis("Vertical") * speed;
            // RequireComponent ensures the CharacterController is present.
            CharacterController controller = (CharacterController)GetComponent(typeof(CharacterController));//コンポーネント呼び出し
            Vector3 forwardDir = transform.TransformDirection(Vector3.forward);

            if(DesktopOS && !die)
            {
                // Jump strikes like the on-screen attack button, leaving block mode 4 for mode 0.
                if(Input.GetButton ("Jump") && !die){
                    if(attack_mode == 4) attack_mode = 0;
                    attack = true;
                    protect = false;
                    attacking = true;
                }
            }


            // 前進、後進処理
            moveDirection.x = forwardDir.x * my * 0.02f;//自分が向いている方向に進む
            moveDirection.y = -0.5f;
            moveDirection.z = forwardDir.z * my * 0.02f;
            controller.Move(moveDirection);

            // エスケープキー押下時
            if(DesktopOS && !die && Input.GetKeyDown(KeyCode.Escape)) Application.Quit();


            // 歩用モーション
            if(DesktopOS && !die){
                // Any keyboard movement cancels the attack and block flags and sets speed to 3 for
                // the next frame.
                if (Mathf.Abs(Input.GetAxisRaw ("Horizontal")) > 0){
                    attack = false; 
                    attacking = false;
                    protect = false;
                    protecting = false;
                    turning = true;
                    speed = 3;
                    animation.CrossFade("run");
                }
                if (Mathf.Abs(Input.GetAxisRaw ("Vertical")) > 0){
                    attack = false; 
                    attacking = false;
                    protect = false;
                    protecting = false;
                    walking = true;
                    speed = 3;
                    animation.CrossFade("run");
                }
            }

            // 停止用モーション
            if(!turning && !walking && !die && (die_time == 0 || die_time > 150)){
                idle_count++;
                if(idle_count > idle_count_max){
                    animation.CrossFade("idle");
                    idle_count = 0;
                }
            }

            // Holding space delays idle by 60 frames; arrow presses and releasing space reset the
            // count to 0.
            if(Input.GetKeyDown("space")) idle_count = -60;

            if(Input.GetKeyDown("up") || Input.GetKeyDown("down") || Input.GetKeyUp("space")) idle_count = 0;

            // 攻撃開始フラグ判定
            if( attack && !die){
                // The clip plays once on layer 1 above the movement clips, at weight 0.6 while
                // moving so the run still shows through, 1.0 when standing.
                animation[ getAttackString(attack_mode) ].layer = 1;
                animation.wrapMode = WrapMode.Once;
                animation.Play ( getAttackString(attack_mode) );
                attacking = true;
                if(turning || walking) animation[ getAttackString(attack_mode) ].weight = 0.6f;
                else animation[ getAttackString(attack_mode) ].weight = 1.0f;
            }
            
            // 攻撃中かどうかの判定
            if( attacking && !die && (die_time == 0 || die_time > 150) ){
                // attacking clears when the clip finishes, which also ends a block in mode 4.
                if( !animation.IsPlaying(  getAttackString(attack_mode) ) ){
                    attack = false;
                    attacking = false;
                    animation.Stop ( getAttackString(attack_mode) );
                }
            }
            // 剣の攻撃_End____________________________


            // 火魔法_Start_____________________________
            // A scene object named Fire1 must exist, since it is moved every frame.
            GameObject fire = GameObject.Find("Fire1");
            if(fire_on) {
                // For fire_count 0-2 the fire sits at the cast point, then steps 2 units per frame
                // along the cast direction from fire_count - 5: at 3 it is 4 units behind, at 5 on
                // the point, at 100 it is 190 units ahead. The flight ends once the count passes
                // 100.
                if(fire_count < 3) fire.transform.position = fire_pos;
                else {
                    fire.transform.position = fire_pos + fire_forward * (fire_count-5) * 2;
                    fire_pos_now = fire.transform.position;
                }
                fire_count++;
                if(fire_count > 100){
                    fire_count = 0;
                    fire_on = false;
                }
            }else{
                // An idle fire is kept 100 units down, out of play.
                pos = fire.transform.position;
                pos.y = -100;
                fire.transform.position = pos;       
            }
            // 火魔法_End_______________________________

            attack = false;


            // 死亡
            if( die) {
                // The death clip and sound start when die_time reaches 3, and every death frame
                // keeps the red overlay on.
                if( die_time == 3 ) {
                    animation["die1"].layer = 1;
                    animation.Play ( "die1" );
                    animation.wrapMode = WrapMode.Once;
                    GameInfo.clear = false;
                    GetComponent<AudioSource>().clip = deathSound;
                    GetComponent<AudioSource>().Play();
                }
                die_time++;
                GameInfo.screen_red = true;
                // After 150 death frames the run ends: power returns to 100, the high score and
                // stage are saved, the ending scene loads and stage goes back to 1.
                if( die_time > 150 ){
                    die = false;
                    die_time = 0;
                    die_mode = 0;
                    power = 100;
                    attacking = false;
                    protecting = false;

                    // ハイスコアを記録
                    if( GameInfo.score > GameInfo.hi_score) {
                        GameInfo.hi_score = GameInfo.score;
                        PlayerPrefs.SetInt("hi_score", GameInfo.hi_score);
                    }
                    // 前回のステージを記録
                    GameInfo.last_stage = GameInfo.stage;
                    PlayerPrefs.SetInt("last_stage", GameInfo.stage);
                    GameInfo.last_stage = GameInfo.stage;
                    Application.LoadLevel("EndingScene");
                    GameInfo.stage = 1;
                }

                Projector Blob = (Projector)blob.GetComponent( typeof( Projector ) );
                Blob.nearClipPlane=50;
                
            } else if(damage > 0) {
                // Damage while alive plays die1 as a hit reaction and pushes the player backwards
                // 0.02 units per frame.
                animation.CrossFade( "die1" );
                animation.wrapMode = WrapMode.Once;
                moveDirection.x = -forwardDir.x * 0.02f;
                moveDirection.y = -0.5f;
                moveDirection.z = -forwardDir.z * 0.02f;
                controller.Move(moveDirection);
            } else animation.Stop ( "die1" );
            
            // 武器屋の2m以内にいるとき回復
            if( Vector3.Distance(transform.position, new Vector3(81.2f, 0, 72.4f)) < 2 ){
                // Within 2 units of (81.2, 0, 72.4) power regains 1 per frame up to 100; the
                // distance is 3D, so the player's height counts.
                power++;
                if(power > 100) power = 100;
            }

            // パワー0の死亡判定
            if ( power < 0 ) die = true;
        }
	}

    // モーションのステートを管理
    string getAttackString( int mode ){
        // Modes 0 and 3 both give swordStrike3, and any other unlisted mode gives swordStrike1.
        string mot = null;
        switch(mode){
            case  0: mot = "swordStrike3"; break;
            case  1: mot = "swordStrike1"; break;
            case  2: mot = "swordStrike2"; break;
            case  3: mot = "swordStrike3"; break;
            case  4: mot = "swordBlocking"; break;
            case  5: mot = "swordStrike4"; break;
            case  6: mot = "swordStance"; break;
            default: mot = "swordStrike1"; break;
        }
        return mot;
    }
    
    // ポーション
    void OnTriggerEnter (Collider otherObject) {
        // Each red_potion trigger adds 10 power, capped at 100; the potion object is left in place
        // here.
        if (otherObject.gameObject.tag == "red_potion") {
            power += 10;
            if(power > 100) power = 100;
        }
    }

    // リセット
	void Start () {
		animation.CrossFade("idle");
        animation.wrapMode = WrapMode.Loop;
		sparkEmitter2.emit = false;
		// Static fields keep their values across scene loads, so damage and the death state are
		// cleared when the character starts; power and health are not reset here.
		damage = 0;
        die = false;
        die_time = 0;
        h_delta = 0;
        if(Screen.height > 320) h_delta = 30;
    }
}
