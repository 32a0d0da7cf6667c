/*
 * Draws three images loaded from Resources as "Games/Images/1" to "3" one after another, each
 * growing from the screen centre over one second, then finds the GameController and calls
 * finishCountDown.
 */
using UnityEngine;
using System.Collections;

public class kCountDownAnimation : MonoBehaviour {
	void Start () {
		_arrTexture = new ArrayList();
		
		_index = 0;
		_elapsed = 0;
		
		for (int i=1; i<4; i++) {
			Texture2D texture = (Texture2D)Resources.Load("Games/Images/" + i);
			_arrTexture.Add(texture);
		}
		
		_hWidth = Screen.width/2;
		_hHeight = Screen.height/2;
		
		_frame = new Rect();
		_frame.width = 0;
		_frame.height = 0;
		_frame.x = _hWidth;
		_frame.y = _hHeight;
	}
	
	void OnGUI () {
		if (_index > 2) {
			return;
		}
		if (Event.current.type == EventType.Repaint) {
			// OnGUI runs several times per frame, so time advances only on Repaint.
			_elapsed += Time.deltaTime;
		}
		
		// The rectangle grows linearly about the centre; at 0.5 s it is 119 by 132, reaching 238
		// by 264 at one second.
		float dWidth = (238f/2)*_elapsed;
		float dHeight = (264f/2)*_elapsed;
		
		_frame.x = _hWidth - dWidth;
		_frame.y = _hHeight - dHeight;
		_frame.width = dWidth * 2;
		_frame.height = dHeight * 2;
		
		GUI.DrawTexture(_frame, (Texture2D)_arrTexture[_index]);

		if (_elapsed >= 1f) {
			_elapsed = 0;
			
			_frame.width = 0;
			_frame.height = 0;
			_frame.x = _hWidth;
			_frame.y = _hHeight;
			
			_index += 1;
			
			if (_index > 2) {
				GiantRun.GameController gameCTRL = (GiantRun.GameController)FindObjectOfType(typeof(GiantRun.GameController));
				gameCTRL.finishCountDown(); 
			}
		}
	}

	ArrayList _arrTexture;
	
	int _index;
	
	float _elapsed;
	
	Rect _frame;
	
	float _hWidth;
	
	float _hHeight;
}
