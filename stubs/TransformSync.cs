// Stand-in for the Photon SDK's transform view (PhotonTransformView): the owner writes its rotation
// and scale to one stream a frame through src's transform view controls and hands it to its copy,
// which moves toward what it read. Compiled with src (src/Game.csproj), whose controls it drives.
using UnityEngine;

public class TransformSync : MonoBehaviour
{
	public PhotonTransformViewRotationModel rotationModel = new PhotonTransformViewRotationModel { SynchronizeEnabled = true };
	public PhotonTransformViewScaleModel scaleModel = new PhotonTransformViewScaleModel
	{
		SynchronizeEnabled = true,
		InterpolateOption = PhotonTransformViewScaleModel.InterpolateOptions.MoveTowards
	};
	// On the owner: the copy that receives.
	public TransformSync remote;

	PhotonTransformViewRotationControl rotationControl;
	PhotonTransformViewScaleControl scaleControl;

	void Awake()
	{
		rotationControl = new PhotonTransformViewRotationControl(rotationModel);
		scaleControl = new PhotonTransformViewScaleControl(scaleModel);
	}

	void Update()
	{
		if (remote == null)
		{
			transform.rotation = rotationControl.GetRotation(transform.rotation);
			transform.localScale = scaleControl.GetScale(transform.localScale);
			return;
		}
		var stream = new PhotonStream(true);
		Serialize(stream);
		stream.isWriting = false;
		remote.Serialize(stream);
	}

	void Serialize(PhotonStream stream)
	{
		rotationControl.OnPhotonSerializeView(transform.rotation, stream, new PhotonMessageInfo());
		scaleControl.OnPhotonSerializeView(transform.localScale, stream, new PhotonMessageInfo());
	}
}
