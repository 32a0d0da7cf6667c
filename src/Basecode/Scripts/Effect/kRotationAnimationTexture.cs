/*
 * Draws one Resources texture centred on screen and swings it back and forth around the screen
 * centre; an empty _filename disables drawing by setting _direct to 0.
 */
using UnityEngine;

public class kRotationAnimationTexture : MonoBehaviour {
	[SerializeField] private string _filename;
	[SerializeField] private float _duration;
	[SerializeField] private float _maxAngle;
	
	// Animation Texture
	private Texture2D _texture;
	private Rect _frame;
	
	// Animation
	private float _elapsed;
	private float _rot;
	private int _direct; // 1: 時計 move, -1: 反時計 move
	
	// 中心点
	private Vector2 _center;
	
	// Use this for initialization
	public void Start () {
		if (_filename.Length != 0) {
			float width = Screen.width;
			float height = Screen.height;

			_texture = (Texture2D)Resources.Load(_filename);
			
			_center = new Vector2(width/2, height/2);
			_rot = 0;
			_direct = -1;
			
			float xScale;
			float yScale;
			// The texture is sized for a 768 by 1280 layout, with axes swapped in landscape, and
			// the smaller ratio wins: 1080 by 1920 gives 1.406 and 1.5, so 1.406.
			if (width < height) {
				xScale = width/768f;
				yScale = height/1280f;
			}
			else {
				xScale = height/768f;
				yScale = width/1280f;
			}
			float scale = Mathf.Min(xScale, yScale);
			
			_frame = new Rect();
			_frame.width = _texture.width * scale;
			_frame.height = _texture.height * scale;
			_frame.x = (width - _frame.width)/2;
			_frame.y = (height - _frame.height)/2;
			
		}
		else {
			_direct = 0;
			
		}
	}
	
	public void OnGUI() {
		if (_direct == 0) {
			return;
		}

		float delta = Event.current.type == EventType.Repaint ? Time.deltaTime : 0;
		_elapsed += delta;
		if (_elapsed > _duration) {
			_direct = _direct * (-1);
			_elapsed = 0;
		}
		
		// Rotation runs at _maxAngle degrees per second and reverses every _duration seconds; the
		// drawn angle is offset by 45 degrees.
		float angleMove = _maxAngle * delta * _direct;
		
		_rot += angleMove;
		GUIUtility.RotateAroundPivot(_rot+45, _center);
		GUI.DrawTexture(_frame, _texture);
	}
}
