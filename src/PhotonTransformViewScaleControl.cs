using UnityEngine;

/// <summary>
/// Smooths a networked object's scale toward the last scale received from its owner, using the
/// settings in the scale model.
/// </summary>
public class PhotonTransformViewScaleControl
{
    private PhotonTransformViewScaleModel m_Model;
    /// <summary>
    /// Starts at unit scale, so an object that has received nothing yet keeps normal size instead
    /// of collapsing to zero.
    /// </summary>
    private Vector3 m_NetworkScale = Vector3.one;

    public PhotonTransformViewScaleControl( PhotonTransformViewScaleModel model )
    {
        m_Model = model;
    }

    /// <summary>
    /// Gets the current scale of the object and calculates how it has to change to get to the correct scale given the last info we received
    /// Interpolates the current scale to the new goal scale
    /// </summary>
    /// <returns>The scale.</returns>
    /// <param name="currentScale">Current scale.</param>
    public Vector3 GetScale( Vector3 currentScale )
    {
        // Any option not listed below falls back to snapping straight to the received scale.
        switch ( m_Model.InterpolateOption )
        {
            default:
            case PhotonTransformViewScaleModel.InterpolateOptions.Disabled:
                return m_NetworkScale;

            case PhotonTransformViewScaleModel.InterpolateOptions.MoveTowards:
                // Speed is in units per second, so at the default 1 and 60 frames per second each
                // frame moves at most about 0.017.
                return Vector3.MoveTowards( currentScale, m_NetworkScale, m_Model.InterpolateMoveTowardsSpeed * Time.deltaTime );

            case PhotonTransformViewScaleModel.InterpolateOptions.Lerp:
                return Vector3.Lerp( currentScale, m_NetworkScale, m_Model.InterpolateLerpSpeed * Time.deltaTime );
        }
    }

    /// <summary>
    /// converts the data from the stream to data the script can process
    /// </summary>
    /// <param name="currentScale">Current scale.</param>
    /// <param name="stream">Stream.</param>
    /// <param name="info">Info.</param>
    public void OnPhotonSerializeView( Vector3 currentScale, PhotonStream stream, PhotonMessageInfo info )
    {
        // Nothing is written or read when this is off, so both ends must share the setting to keep
        // the stream in order.
        if ( m_Model.SynchronizeEnabled == false )
        {
            return;
        }

        if ( stream.isWriting )
        {
            stream.SendNext( currentScale );
        }
        else
        {
            m_NetworkScale = (Vector3)stream.ReceiveNext();
        }
    }
}
