/*
 * Moves the main camera for two effects that advance only while the owner keeps calling Update: a
 * timed zoom slide and a decaying shake. zoom(level) starts a slide that Update applies using
 * frame time. Shake saves the camera's current pose, and Update jitters the camera around that
 * pose. A single state value picks the effect, so starting one replaces the other.
 */
using UnityEngine;

namespace GiantRun
{
	public class CameraController
	{
        private Vector3 _defaultOffset;
		private Camera _mainCamera;
		private CameraState _state;
		/// <summary>
		/// Kept between 0 and s_MaxZoom by the canZoom checks; it changes as soon as a step starts,
		/// not when the slide ends.
		/// </summary>
		private int _zoomLevel;
		private static int s_MaxZoom = 2;

		private float _duration;
		private float _elapsed;
		private Vector3 _offset;

		private Vector3 _originPosition;
		private Quaternion _originRotation;
		private float _shake_decay;
		private float _shake_intensity;

		public CameraController()
		{
			Debug.Log("CameraController - Init");
            _defaultOffset = new Vector3(1.0f, 0.3f, 0.4f);
			_mainCamera = Camera.main;
			_zoomLevel = 0;
			_elapsed = _duration = 0;
			_state = CameraState.None;
		}

		/// <summary>
		/// Both checks refuse while a zoom slide is running, so requests during the half-second
		/// slide are ignored.
		/// </summary>
		public bool canZoomOut(){
			if (_state == CameraState.Animation) {
				return false;
			}

			if (_zoomLevel > 0) {
				return true;
			}

			return false;
		}

		public bool canZoomIn(){
			if (_state == CameraState.Animation) {
				return false;
			}

			if (_zoomLevel < s_MaxZoom) {
				return true;
			}

			return false;
		}

		/// <summary>
		/// Moves at most one step per call toward level; e.g. from 0 with level 2, one call slides
		/// in once and sets the level to 1, and a later call is needed to reach 2.
		/// </summary>
		public void zoom(int level){
			if (_zoomLevel < level) {
				if (canZoomIn()) {
					zoom(_defaultOffset, 0.5f);
					_zoomLevel++;
				}
			} else if (_zoomLevel > level){
				if (canZoomOut()) {
					zoom(-_defaultOffset, 0.5f);
					_zoomLevel--;
				}
			}
		}

		public void Update(){
			if (_state == CameraState.Animation) {
				Vector3 position = _mainCamera.transform.position;
				float deltaTime = Time.deltaTime;
				_elapsed += deltaTime;

				// The offset is cleared before it is applied, so the frame that ends the slide
				// adds nothing; one step moves the camera roughly offset times duration, about
				// (0.5, 0.15, 0.2).
				if (_elapsed >= _duration) {
					_state = CameraState.None;
					_offset = Vector3.zero;
				}

				position.x += _offset.x * deltaTime;
				position.y += _offset.y * deltaTime;
				position.z += _offset.z * deltaTime;

				_mainCamera.transform.position = position;
			} else if (_state == CameraState.Shake) {
				if (_shake_intensity > 0) {
					_mainCamera.transform.position = _originPosition + Random.insideUnitSphere * _shake_intensity;
					_mainCamera.transform.rotation = new Quaternion (
					   _originRotation.x + Random.Range(-_shake_intensity,_shake_intensity) * .2f,
					   _originRotation.y + Random.Range(-_shake_intensity,_shake_intensity) * .2f,
					   _originRotation.z + Random.Range(-_shake_intensity,_shake_intensity) * .2f,
					   _originRotation.w + Random.Range(-_shake_intensity,_shake_intensity) * .2f);
					// With the defaults of 0.1 and 0.002 the intensity reaches zero after about 50
					// frames.
					_shake_intensity -= _shake_decay;
				} else {
					// back to the origin, then shake again from there
					Shake(0, 0);
					// So the shake restarts from the saved pose each time it decays; only an
					// outside call to Shake(0, 0) ends it.
					Shake();
				}
			}
		}

		public void Shake(){
			Shake (0.1f, 0.002f);
		}

		public void Shake(float intensity, float decay){
			// A zero intensity or decay means stop: the saved pose is restored only if a shake was
			// running, so stopping an idle camera leaves it where it is.
			if (intensity != 0 && decay != 0) {
				_originPosition = _mainCamera.transform.position;
				_originRotation = _mainCamera.transform.rotation;
				_shake_intensity = intensity;
				_shake_decay = decay;
				_state = CameraState.Shake;
			} else {
				if (_state == CameraState.Shake) {
					_mainCamera.transform.position = _originPosition;
					_mainCamera.transform.rotation = _originRotation;
				}
				_state = CameraState.None;
			}
		}

		private void zoom(Vector3 offset, float duration){
			_offset = offset;
			_duration = duration;
			_elapsed = 0;
			_state = CameraState.Animation;
		}
	}
}
