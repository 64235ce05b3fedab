/*
 * Acts as a floor switch that toggles between the Field and Dungeon scenes when the selected
 * player comes within 1 unit. GameInfo.scene tracks which scene is current, and
 * GameInfo.dungeon_back records the direction of travel. A static flag drives a loading label in
 * OnGUI.
 */
using UnityEngine;

[RequireComponent(typeof (CharacterController))]
public class button : MonoBehaviour {
	public AudioClip buttonSound;
	public GUIStyle labelStyle;
	
	public static bool stage_loading = false;
	
	void OnGUI()
	{
		if(stage_loading)
		{
			int width = Screen.width;
			int height = Screen.height;
				
			GUI.Label(new Rect(width-400,height-75,width,height/3), "Now loading next stage...", labelStyle);
		}
	}	
	
	void  Update (){
		Transform target=null;
		Vector3 dist = Vector3.zero;
		bool attacking = false;
		bool obstacle = false;
		
		// This is cleared every frame, so the label appears only on frames after a push and before
		// the new level replaces this object.
		stage_loading = false;
			
		GameObject player;
			
		if(GameInfo.char_sel==0) player = GameObject.Find("adventurer");
		else player = GameObject.Find("femaleWarrior");
		
		target = player.transform;
		dist = transform.position - target.position;
		
		if(dist.magnitude < 1.0)
		{
			Debug.Log("button pushed");
			
			audio.clip = buttonSound;
			audio.Play();
			
			stage_loading = true;
			
			if(GameInfo.scene == 0){
				GameInfo.dungeon_back = false;
				Application.LoadLevel("Dungeon");
				// Application.LoadLevel finishes at the end of the frame, so this assignment still
				// runs before the switch.
				GameInfo.scene = 1;
			}
			else
			{
				GameInfo.dungeon_back = true;
				Application.LoadLevel("Field");
				GameInfo.scene = 0;
			}
			
		}
	}
}
