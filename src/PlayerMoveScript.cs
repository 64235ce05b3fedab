/*
 * Runs the player character each frame while GameInfo.char_sel is 0, and otherwise parks it at y =
 * -100. Update turns keyboard axes, mouse-drawn pads or touches into a turn rate and a speed,
 * moves the CharacterController, and plays run, idle, attack, block and death clips. It also flies
 * the "Fire1" object when a scroll is cast. Action and life state sit in static fields (attack,
 * attacking, protect, protecting, die, die_time, damage, power, health) that other scripts can
 * read or set. OnGUI feeds letter keys into the same flags.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(CharacterController))]
public class PlayerMoveScript : MonoBehaviour {
    /// <summary>
    /// On desktop this scales the vertical axis into spd; a held arrow sets it to 3 and the decay
    /// step cuts it to 2.9 before use, so the keyboard gives up to 2.9.
    /// </summary>
    public float speed;
    public float rotatationSpeed = 200;     
    public float jumpSpeed = 0.1f;
    private float curSpeed;
    public GUIStyle labelStyle;
    /// <summary>
    /// Rebuilt each frame: x and z follow the facing times spd times 0.02, and y is always -0.5,
    /// pulling the controller down.
    /// </summary>
    private Vector3 moveDirection = Vector3.zero;
    public float gravity;
    /// <summary>
    /// Set to true in Update when the OS string contains "Mac" or "Win"; nothing here sets it back
    /// to false.
    /// </summary>
    public bool DesktopOS;
    public GameObject blob;
    /// <summary>
    /// Counts frames with no walk or run; once it passes idle_count_max the idle clip fades in and
    /// the count restarts.
    /// </summary>
    public int idle_count;
    public Texture2D RedTexture;

    /// <summary>
    /// attack is a one-frame request cleared near the end of Update; attacking lasts until the
    /// attack clip stops playing.
    /// </summary>
    public static bool attack;
    public static bool attacking;
    public static bool protecting;
    public static bool obstacle;

    public int attack_time;
    public int attack_mode;

    public static bool protect;
    public static bool die;    
    /// <summary>
    /// Frames since death began; while it is between 1 and 150 the idle and attack-end steps are
    /// skipped.
    /// </summary>
    public static int die_time;    
    public int die_mode;

    /// <summary>
    /// The player dies once this drops below 0; potions and the regen spot cap it at 100.
    /// </summary>
    public static int power = 100;
    public static int health = 50;

    public ParticleEmitter sparkEmitter2;

	/// <summary>
	/// Frames of hit reaction left; each frame takes one off, shows sparks unless dead and pushes
	/// the player back.
	/// </summary>
	public static int damage;
    public Light myLight;
    /// <summary>
    /// Where the flying fire is, updated from its fourth frame on; starts parked at y = -100.
    /// </summary>
    public static Vector3 fire_pos_now = new Vector3(0,-100,0);
    /// <summary>
    /// Set in Start to 30 on screens taller than 320, else 0; every pad is raised by two or three
    /// times this, so 60 or 90 pixels.
    /// </summary>
    public int h_delta;

    public AudioClip deathSound;

    public bool fire_on;
    public Vector3 fire_pos;
    public Vector3 fire_forward;
    public int fire_count;

    /// <summary>
    /// Set to 30 on desktop; elsewhere the inspector value is used.
    /// </summary>
    public int idle_count_max;

    // Awake is called when be inited ( use this for initialization)
    public virtual void  Awake (){
        // PlayerPrefs.GetInt gives 0 for a key that was never saved.
        GameInfo.hi_score = PlayerPrefs.GetInt("hi_score");
        GameInfo.last_stage = PlayerPrefs.GetInt("last_stage");
        GameInfo.SetLight();
    }
	
    public virtual void OnGUI()
    {
       int w = Screen.width, h = Screen.height;
       Event e = Event.current;
       // Event.isKey is true for both key-down and key-up events, so a letter sets its flags on
       // press and again on release; while dead the keys do nothing.
       if(e.isKey && !die)
       {
         string key = e.keyCode.ToString();
         if(key.Equals("Z"))
         {
           attack_mode = 0;
           attack = true;
           protect = false;
           attacking = true;
         }
          else
         if(key.Equals("X"))
         {
           attack_mode = 1;
           attack = true;
           protect = false;
           attacking = true;
         }
          else
         if(key.Equals("C"))
         {
           attack_mode = 2;
           attack = true;
           protect = false;
           attacking = true;
         }
         else
         if(key.Equals("V"))
         {
           attack_mode = 3;
           attack = true;
           protect = false;
           attacking = true;
         }
         else
         if(key.Equals("B"))
         {
           attack_mode = 4;
           attack = false;
           protect = true;
           protecting = true;
         }
         else
         if(key.Equals("N"))
         {
           attack_mode = 5;
           attack = true;
           protect = false;
           attacking = true;
         }
         else
         if(key.Equals("M"))
         {
           attack_mode = 6;
           attack = true;
           protect = false;
           attacking = true;
         }
         else
         if(key.Equals("L"))
         {
           // Only sets die; attack_mode is untouched and the death sequence runs in Update.
           die = true;
           protect = false;
           attacking = true;
         }
       }
       // Update clears screen_red each frame and the death step sets it again, so the red overlay
       // shows for the whole death countdown.
       if(GameInfo.screen_red && GameInfo.char_sel == 0)
         GUI.DrawTexture(new Rect(0,0,w,h),RedTexture);
    }

    // Update is called once per frame
    public virtual void  Update ()
    {
        bool iswalk = false;
        bool isrun = false;
        bool move = false;
        Vector3 touch = new Vector3();
        float rot = 0;
        float spd = 0;
        int w = Screen.width, h = Screen.height;

        if(GameInfo.char_sel != 0)
        {
        	Vector3 t = transform.position;
        	t.y = -100;
        	transform.position = t;
        	return;
        }

       GameInfo.stage_loading = false;
       // The action flags are cleared on a frame with no key or button held. The keys set them in
       // OnGUI, which runs after Update, so they are kept while one is held.
       if(!Input.anyKey)
       {
         attack = false;
         attacking = false;
         protecting = false;
         protect = false;
       }
       

	   if(GameInfo.dungeon_back)
	   {
       	   // While coming back from the dungeon the player is set down at a fixed spot, and the flag
       	   // clears once z is within -50..-45, as the spot's is; below -50 the whole frame is skipped,
       	   // including input and death handling.
       	   if(transform.position.z <  -50) return;
       	   if(transform.position.z <  -45) GameInfo.dungeon_back = false;
           Vector3 t2 = transform.position;
           t2.x = 7.8f;
           transform.position = t2;
           
           t2 = transform.position;
           t2.y = 2.2f;
           transform.position = t2;

           t2 = transform.position;
           t2.z = -48.6f;
           transform.position = t2;
	   }

       GameInfo.screen_red = false;

       // Checked every frame, so idle_count_max is forced back to 30 on desktop.
       if((SystemInfo.operatingSystem.Contains("Mac") || SystemInfo.operatingSystem.Contains("Win")))
       {
          DesktopOS = true;
          idle_count_max = 30;
       }

       // The score wraps to 0 past 999999.
       if(GameInfo.score > 999999) GameInfo.score = 0;
       
       if(damage > 0)
       {
         if(!die)
            sparkEmitter2.emit = true;
         else
            sparkEmitter2.emit = false;
         damage--;
       }
       else sparkEmitter2.emit = false;

       // obstacle is true when anything lies within 1.5 units straight ahead.
       Ray ray = new Ray(transform.position, transform.forward);
       RaycastHit hit;
       if(Physics.Raycast(ray, out hit, 1.5f)) obstacle = true;
       else obstacle = false;
        
       
       // The else below belongs to the inner if(DesktopOS), so while dead neither the mouse nor
       // the touch input is read.
       if(!die)
       if(DesktopOS)
       {
          // left joystick
          if(Input.GetMouseButton(0))
	      {
	   	  	touch.x = Input.mousePosition.x;
	   	  	touch.y = Input.mousePosition.y;
	   	  
	 	  	// Worked example with h = 480 and h_delta = 30: this pad spans y 190..270 and spd = (y
	 	  	// - 190) / 10, so 0..8 forward; the next pad spans 130..190 and gives -6..0, moving
	 	  	// backward.
	 	  	if(touch.x > 30 && touch.x < 90 && touch.y > h-200 - h_delta*3 && touch.y < h - 120 - h_delta*3)
	 	  	{
	   	  		move = true;
	   	  		spd = (touch.y - h + 200 + h_delta*3)/10;
                animation.CrossFade("run");
                idle_count = 0;
	 	  	}
	   	  	if(touch.x > 30 && touch.x < 90 && touch.y > h-260 - h_delta*3 && touch.y < h - 200 - h_delta*3)
	 	  	{
	   	  		move = true;
	   	  		spd = (touch.y - h + 200 + h_delta*3)/10;
                animation.CrossFade("run");
                idle_count = 0;
	 	  	}
	   	  	
	   	  	// Turn pads: rot = (x - 60) / 60 * rotatationSpeed, so with speed 200, x = 25 gives
	   	  	// about -117 and x = 100 about 133 degrees per second; x between 50 and 70 does not
	   	  	// turn.
	   	  	if(touch.x > 0 && touch.x < 50 && touch.y > h-230 - h_delta*3 && touch.y < h-150 - h_delta*3)
	 	  	{
	   	  		isrun = true;
	   	  		rot = (touch.x - 60)/60 * rotatationSpeed;
                animation.CrossFade("run");
                idle_count = 0;
	 	  	}
	   	  	if(touch.x > 70 && touch.x < 140 && touch.y > h-230 - h_delta*3 && touch.y < h-150 - h_delta*3)
	 	  	{
	   	  		isrun = true;
	   	  		rot = (touch.x - 60)/60 * rotatationSpeed;
                animation.CrossFade("run");
	 	  	}		      

	   	  	// Fire, block and attack are an else-if chain, so one click does only one of them;
	   	  	// casting needs health above 10.
	   	  	if(touch.x > 10 && touch.x < 110 && touch.y > h-120 - h_delta*2 && touch.y < h-40 - h_delta*2)
	 	  	{
                // As with the left shift key and the touch button, casting costs 10 health.
                if(GameInfo.has_scroll && !fire_on)
                {
                  fire_pos = transform.position;
                  fire_pos.y = 0.5f;
                  fire_forward = transform.forward;
                  if(health > 10)
                  {
                    fire_on = true;
                    health -= 10;
                  }
                }  
	 	  	}else
	   	  	if(touch.x > w - 110 && touch.x < w-10 && touch.y > h-120 - h_delta*2 && touch.y < h-40 - h_delta*2)
	 	  	{
                attack_mode = 4; 
                attack = true;
                attacking = false;		 

                protect = true;
                protecting = true;
            }else
	   	  	if(touch.x > w - 110 && touch.x < w-10 && touch.y > h-260 + 100 - h_delta*3 && touch.y < h-200 + 100 - h_delta*3)
	 	  	{
	 	  		if(attack_mode == 4) attack_mode = 0; 
                attack = true;
                protect = false;
                attacking = true;		 	  		
	 	  	}

            // A click within 69 pixels of the top-left corner returns to the title scene.
            if(touch.x < 69 && touch.y > h - 69)
                Application.LoadLevel("TitleScene");
                 		  	
	   	  }

          // Holding right shift keeps blocking each frame.
          if(Input.GetKey("right shift"))
          {
             attack_mode = 4; 
             attack = true;
             attacking = false;              
             protect = true;
             protecting = true; 
          }

          if(Input.GetKey("left shift") && GameInfo.has_scroll && !fire_on)
          {
            fire_pos = transform.position;
            fire_pos.y = 0.5f;
            fire_forward = transform.forward;
            if(health > 10)
            {
              fire_on = true;
              health -= 10;
            }
          }  


       }else
       {
          // Each touch is checked; the move and turn pads act while held, but fire, block, attack
          // and title only act on TouchPhase.Began, one action per tap.
          Touch[] touches = Input.touches;
          foreach(Touch t in touches)
          {
            touch = t.position;

	   	  	if(touch.x > 30 && touch.x < 90 && touch.y > h-200 - h_delta*3 && touch.y < h - 120 - h_delta*3)
	 	  	{
	 	  		move = true;
	   	  		spd = (touch.y - h + 200 + h_delta*3)/10;
                animation.CrossFade("run");
                idle_count = 0;
	 	  	}
	   	  	if(touch.x > 30 && touch.x < 90 && touch.y > h-260 - h_delta*3 && touch.y < h - 200 - h_delta*3)
	 	  	{
	 	  		move = true;
	   	  		spd = (touch.y - h + 200 + h_delta*3)/10;
                animation.CrossFade("run");
                idle_count = 0;
	 	  	}
	   	  	
	   	  	if(touch.x > 0 && touch.x < 50 && touch.y > h-230 - h_delta*3 && touch.y < h-150 - h_delta*3)
	 	  	{
                isrun = true;
	   	  		rot = (touch.x - 60)/60 * rotatationSpeed;
                animation.CrossFade("run");
                idle_count = 0;
	 	  	}
	   	  	if(touch.x > 70 && touch.x < 140 && touch.y > h-230 - h_delta*3 && touch.y < h-150 - h_delta*3)
	 	  	{
	   	  		isrun = true;
	   	  		rot = (touch.x - 60)/60 * rotatationSpeed;
                animation.CrossFade("run");
                idle_count = 0;
	 	  	}		     

	 	  	// attack button
	   	  	if(t.phase == TouchPhase.Began)
	   	  	{

               if(touch.x > 10 && touch.x < 110 && touch.y > h-130 - h_delta*2 && touch.y < h-50 - h_delta*2)
               {
                 if(GameInfo.has_scroll && !fire_on)
                 {
                   fire_pos = transform.position;
                   fire_pos.y = 0.5f;
                   fire_forward = transform.forward;
                   if(health > 10)
                   {
                     fire_on = true;
                     health -= 10;
                   }
                 }
               }else
               if(touch.x > w - 110 && touch.x < w-10 && touch.y > h-120 - h_delta*2 && touch.y < h-40 - h_delta*2)
               {
                 attack_mode = 4; 
                 attack = true;
                 attacking = false;      

                 protect = true;
                 protecting = true;
               }else
               if(touch.x > w-110 && touch.x < w-10 && touch.y > h-230 - h_delta*3 && touch.y < h-150 - h_delta*3)
               {
                 if(attack_mode == 4) attack_mode = 0; 
                 attack = true;
                 protect = false;
                 attacking = true;              
               }

               if(touch.x < 69 && touch.y > h - 69)
                 Application.LoadLevel("TitleScene");

	   	  	}
		  }

       }

       // Decays only from 3 or more, so a speed of 3 drops once to 2.9 and then stays.
       if(speed >= 3)
         speed -= 0.1f;
       if(speed < 0) speed = 0;


       // On desktop the keyboard axes add to any rot and spd taken from the mouse pads above.
       if(DesktopOS && !die) rot += Input.GetAxis("Horizontal") * rotatationSpeed;
       // rot is in degrees per second and scaled by deltaTime, while spd is not, so movement is
       // per frame: spd 8 moves 0.16 units.
       transform.Rotate(0, rot * Time.deltaTime, 0);
       if(DesktopOS && !die) spd += Input.GetAxis("Vertical") * speed;


       CharacterController controller = GetComponent(typeof(CharacterController)) as CharacterController;
       Vector3 fwd = transform.TransformDirection(Vector3.forward);

       // The Jump button starts an attack the same way as the attack pad; nothing here makes the
       // player jump.
       if(DesktopOS && !die) if(Input.GetButton("Jump") && !die){ 
         if(attack_mode == 4) attack_mode = 0;
         attack = true;
         protect = false;
         attacking = true;
       }

       moveDirection.x = fwd.x * spd *0.02f;
       moveDirection.y = -0.5f;
       moveDirection.z = fwd.z * spd *0.02f;

       controller.Move(moveDirection);    
       if(DesktopOS && !die) if(Input.GetKeyDown(KeyCode.Escape)) Application.Quit();


       // Any held arrow axis cancels attack and block flags, marks the player as moving and resets
       // speed to 3.
       if(DesktopOS && !die)
       {
         if(Mathf.Abs(Input.GetAxisRaw("Horizontal")) > 0)
         {  
            attack = false;
            attacking = false;
            protect = false;
            protecting = false;
            iswalk = true;
            speed = 3;
            animation.CrossFade("run");
         }
         if(Mathf.Abs(Input.GetAxisRaw("Vertical")) > 0)
         {  
            attack = false;
            attacking = false;
            protect = false;
            protecting = false;
            isrun = true;
            speed = 3;
           animation.CrossFade("run");
         }
       }



       // Idle counting also waits out the death countdown.
       if(!iswalk && !isrun && !die)
        if(die_time == 0 || die_time > 150)
        {
           idle_count++;

           if(idle_count > idle_count_max)
           {
     	      animation.CrossFade("idle");
              idle_count = 0;
           }
       }

       // Pressing space sets the count to -60, giving 60 more frames before idle; arrows or
       // releasing space restart it at 0.
       if(Input.GetKeyDown("space"))
          idle_count = -60;

       if(Input.GetKeyDown("up") || Input.GetKeyDown("down") || Input.GetKeyUp("space"))
          idle_count = 0;


       if(attack && !die)
       {
           // The attack clip goes on layer 1 so it blends over the run clip; weight 0.6 while
           // moving keeps some run visible.
           animation[getAttackString(attack_mode)].layer = 1;
           animation.wrapMode = WrapMode.Default;
           animation.Play(getAttackString(attack_mode));
           attacking = true;

           if(iswalk || isrun)
              animation[getAttackString(attack_mode)].weight = 0.6f;
           else
              animation[getAttackString(attack_mode)].weight = 1f;     

       }

       // Ends the attack once its clip has stopped, so attacking stays true only while the clip
       // plays.
       if(attacking && !die)
       if(die_time == 0 || die_time > 150)
       if(!animation.IsPlaying(getAttackString(attack_mode)))
       {
         attack = false;         
          attacking = false;
         
         move = false;
         animation.Stop(getAttackString(attack_mode)); 
       }


       // Found by name each frame; a missing Fire1 object would stop Update here.
       GameObject fire = GameObject.Find("Fire1");

       if(fire_on)
       {
          // For counts 0..2 the fire sits at the cast point; from 3 it sits at fire_pos + forward
          // * (count - 5) * 2, so 4 units behind at 3, at the start at 5 and 190 ahead at 100. It
          // stays on 101 frames.
          if(fire_count < 3)
            fire.transform.position = fire_pos;
          else
          {
            fire.transform.position = fire_pos + fire_forward * (fire_count-5) * 2;

            fire_pos_now = fire.transform.position;
          }

          fire_count++;
          if(fire_count > 100)
          {
            fire_count = 0;
            fire_on = false;
          }
        }else
        {
            Vector3 t = fire.transform.position;
            t.y = -100;
            fire.transform.position = t;
        }
		
		

       // Cleared every frame so a new attack needs a fresh key, button or pad press.
       attack = false;

       if(die)
       {
          // die_time counts up from 0, so the death clip and sound start on the fourth frame of
          // dying.
          if(die_time == 3)
          {
            animation["die1"].layer = 1;
            animation.Play("die1");
            animation.wrapMode = WrapMode.Default;  
            GameInfo.clear = false;
            audio.clip = deathSound;
            audio.Play();
          }

          die_time++;
          GameInfo.screen_red = true;

          // After 150 more frames the player is revived at full power, the four heal golems are
          // parked at y = -100 with health reset, and the high score is raised. The game then
          // either flags dungeon damage or loads the ending scene.
          if(die_time > 150)
          {
            die = false;
            move = false;            
            die_time = 0;
            die_mode = 0; 
            power = 100;           
            attacking = false;
            protecting = false;
			//heal golem
			GameObject mob1 = GameObject.Find("heal_golem");
			Vector3 t;
			t = mob1.transform.position;
			t.y = -100;
	        mob1.transform.position = t;
            GameInfo.SetMonsterHealth(mob1);
			mob1 = GameObject.Find("heal_golem2");
			t = mob1.transform.position;
			t.y = -100;
	        mob1.transform.position = t;
            GameInfo.SetMonsterHealth(mob1);
			mob1 = GameObject.Find("heal_golem3");
			t = mob1.transform.position;
			t.y = -100;
	        mob1.transform.position = t;
            GameInfo.SetMonsterHealth(mob1);
			mob1 = GameObject.Find("heal_golem4");
			t = mob1.transform.position;
			t.y = -100;
	        mob1.transform.position = t;
            GameInfo.SetMonsterHealth(mob1);
			

            if(GameInfo.score > GameInfo.hi_score)
            {
               GameInfo.hi_score = GameInfo.score;
            }

            if(GameInfo.dungeon)
				GameInfo.damage_dungeon = true;
			else
            	Application.LoadLevel("EndingScene");
          }
          // Runs on every frame of dying, setting the near clip of the blob's projector to 50.
          Projector shadow = (Projector)blob.GetComponent(typeof(Projector));
          shadow.nearClipPlane = 50;

       }else if(damage > 0)
       {
          animation.CrossFade("die1");  
          animation.wrapMode = WrapMode.Default;

          moveDirection.x = -fwd.x *0.02f;
          moveDirection.y = -0.5f;
          moveDirection.z = -fwd.z *0.02f;

          controller.Move(moveDirection);  

       }else
          animation.Stop("die1");

	   // Standing within 2 units of this point, measured in 3D, regains one power per frame up to
	   // 100.
	   if(Vector3.Distance(transform.position, new Vector3(81.2f,0,72.4f)) < 2.0f)
       {
         power ++;
         if(power > 100) 
           power = 100;
       }
       
       // Death begins on the next Update, since the death block above has already run this frame.
       if(power < 0) die = true;



    }

    /// <summary>
    /// Maps attack_mode to a clip name; any other value falls back to "swordStrike1".
    /// </summary>
    public virtual string getAttackString(int mode)
    {
      string mot = null;

      switch(mode)
      {
        case 0 : mot = "swordStrike2"; break;
        case 1 : mot = "swordStrike1"; break;
        case 2 : mot = "swordStrike1Stuck"; break; 
        case 3 : mot = "swordStrike3"; break;
        case 4 : mot = "shieldBlock"; break;
        case 5 : mot = "strafeRSword"; break;
        case 6 : mot = "swordStance"; break;

        default :
                 mot = "swordStrike1"; break;
      }

      return mot;
    }

    /// <summary>
    /// Each red_potion trigger entered adds 10 power, capped at 100.
    /// </summary>
    public virtual void OnTriggerEnter(Collider otherObject)
    {
       if(otherObject.gameObject.tag == "red_potion")
       {
         power += 10;
         if(power > 100) 
           power = 100;
       }
    }

    /// <summary>
    /// Resets the static damage and death state, which would otherwise keep values from an earlier
    /// scene; power and health are left as they are.
    /// </summary>
    public virtual void  Start (){
        animation.CrossFade("idle");
        animation.wrapMode = WrapMode.Loop;
        sparkEmitter2.emit = false;
		damage = 0;
        die = false;
        die_time = 0;
        h_delta = 0;
        if(Screen.height > 320) h_delta = 30;
    }
}
