using UnityEngine;

[RequireComponent(typeof(EVP.EdyVehicleCamera))]
public class _CameraSwitchController : MonoBehaviour
{
	public Transform[] m_CameraSwitchPositions;
	public int m_Index = 0;
	private EVP.EdyVehicleCamera _vehicleCamera;
	public EVP.EdyVehicleCamera m_VehicleCamera
	{
		get
		{
			// Lazily cached; RequireComponent makes sure the camera component is there.
			if(_vehicleCamera.IsNull())
			{
				_vehicleCamera = GetComponent<EVP.EdyVehicleCamera>();
			}
			return _vehicleCamera;
		}
	}

	public bool m_ShouldSmoothFollow = false;
	public CameraSwitchPosition_ViewPresenter _cameras;

	/// <summary>
	/// Assigns camera positions.
	/// </summary>
	public void AsignCameraPositions(CameraSwitchPosition_ViewPresenter cameraViewPresenter){
		_cameras = cameraViewPresenter;
		for(int i =0 ;i<_cameras._cameraPositions.Length ;i++){
			// m_CameraSwitchPositions must be at least as long as the presenter's array, or this
			// throws.
			m_CameraSwitchPositions[i] = _cameras._cameraPositions[i];
		}
	}

	/// <summary>
	/// Switchs the camera view.
	/// </summary>
	public void SwitchCameraView () {
		// Fades out quickly, switches views 0.05 seconds later while the screen is dark, then
		// fades back in slowly.
		Fading.Instance.fadeSpeed = 50;
		Fading.Instance.BeginFade(1);
		Invoke("FadeOutAndSwitch", 0.05f);

	}// end of SwitchCameraView

	/// <summary>
	/// Fades the out and switch.
	/// </summary>
	void FadeOutAndSwitch () {
		if (!m_ShouldSmoothFollow) {
			m_VehicleCamera.mode = EVP.EdyVehicleCamera.Mode.Fixed;

			// Having no positions leaves the camera fixed; the screen still fades back in.
			if (m_CameraSwitchPositions.Length == 0) {
				Fading.Instance.fadeSpeed = 1;
				Fading.Instance.BeginFade(-1);
				return;
			}

			m_VehicleCamera.targetFixedPosition = m_CameraSwitchPositions [m_Index];
			m_Index++;
			// After the last fixed view, the next switch goes to smooth follow, then the cycle
			// starts again from the first position.
			if (m_Index == m_CameraSwitchPositions.Length) {
				m_Index = 0;
				m_ShouldSmoothFollow = true;
			}
		} else {
			m_VehicleCamera.mode = EVP.EdyVehicleCamera.Mode.SmoothFollow;
			m_ShouldSmoothFollow = false;
		}


		Fading.Instance.fadeSpeed = 1;
		Fading.Instance.BeginFade(-1);

	}// end of FadeOutAndSwitch

}
