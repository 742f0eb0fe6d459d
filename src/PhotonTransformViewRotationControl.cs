using UnityEngine;

/// <summary>
/// Smooths a networked object's rotation toward the last rotation received from its owner, using
/// the settings in the rotation model.
/// </summary>
public class PhotonTransformViewRotationControl
{
    private PhotonTransformViewRotationModel m_Model;
    private Quaternion m_NetworkRotation;

    public PhotonTransformViewRotationControl( PhotonTransformViewRotationModel model )
    {
        m_Model = model;
    }

    /// <summary>
    /// Gets the current rotation of the object and calculates how it has to change to get to the correct rotation given the last info we received
    /// Interpolates the current rotation to the new goal rotation
    /// </summary>
    /// <returns>The rotation.</returns>
    /// <param name="currentRotation">Current rotation.</param>
    public Quaternion GetRotation( Quaternion currentRotation )
    {
        // Any option not listed below falls back to snapping straight to the received rotation.
        switch ( m_Model.InterpolateOption )
        {
            default:
            case PhotonTransformViewRotationModel.InterpolateOptions.Disabled:
                return m_NetworkRotation;

            case PhotonTransformViewRotationModel.InterpolateOptions.RotateTowards:
                // Speed is in degrees per second, so at the default 180 and 60 frames per second
                // each frame turns at most 3 degrees.
                return Quaternion.RotateTowards( currentRotation, m_NetworkRotation, m_Model.InterpolateRotateTowardsSpeed * Time.deltaTime );

            case PhotonTransformViewRotationModel.InterpolateOptions.Lerp:
                // The fraction is speed times frame time, so at 5 and 60 frames per second each
                // frame closes about a twelfth of the gap; fractions above 1 are clamped.
                return Quaternion.Lerp( currentRotation, m_NetworkRotation, m_Model.InterpolateLerpSpeed * Time.deltaTime );
        }
    }

    /// <summary>
    /// converts the data from the stream to data the script can process
    /// </summary>
    /// <param name="currentRotation">Current rotation.</param>
    /// <param name="stream">Stream.</param>
    /// <param name="info">Info.</param>
    public void OnPhotonSerializeView( Quaternion currentRotation, PhotonStream stream, PhotonMessageInfo info )
    {
        // Nothing is written or read when this is off, so both ends must share the setting or
        // later values in the stream are read out of order.
        if ( m_Model.SynchronizeEnabled == false )
        {
            return;
        }

        if ( stream.isWriting )
        {
            stream.SendNext( currentRotation );
        }
        else
        {
            // Only the goal is stored here; GetRotation moves toward it a step per frame.
            m_NetworkRotation = (Quaternion)stream.ReceiveNext();
        }
    }
}
