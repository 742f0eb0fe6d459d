using UnityEngine;
using System.Collections;


/// <summary>
/// Custom responder for the castingResponder field on Sparks of The Tempest.
/// </summary>
[AddComponentMenu( "" )]
public class SOTT_CastingResponder_Constructor : ConstructorResponderBase
{
    #region Public Instance Fields

    /// <summary>
    /// Duration of the "pause" between play of the casting animation, and actual activation of the projectile.
    /// </summary>
    public float dramaticPause;

    /// <summary>
    /// The time of ball ignition, after calling BeginEffectResponse.
    /// </summary>
    public float igniteTime;

    /// <summary>
    /// The time of ball release, after calling BeginEffectResponse.
    /// </summary>
    public float releaseTime;


    /// <summary>
    /// SOTT-specific options for enabling camera automation during effect release.
    /// </summary>
    [System.Serializable]
    public class SOTT_CinemaCamera
    {
        public bool enable;
        public float heightOffset;
        public float distanceOffset;
        public AnimationCurve dampeningCurve;
    }

    /// <summary>
    /// Options for enabling camera automation during effect release.
    /// </summary>
    public SOTT_CinemaCamera cinematicCamera = null;


    /// <summary>
    /// Ring spell vertical scale modifier.
    /// </summary>
    public float verticalScale = 1f;

    /// <summary>
    /// Ring spell radial scale modifier.
    /// </summary>
    public float radialScale = 1f;

    /// <summary>
    /// Ring spell radial translation modifier.
    /// </summary>
    public Vector3 ringCenterOffset = Vector3.zero;

    #endregion Public Instance Fields


    # region Private Instance Fields

    delegate void UpdateDelegate();

    private UpdateDelegate updateDelegate;
    private EffectResponderImplantALRITRA liveSpellCaster;
    private GameObject liveSpellTarget;
    private GameObject liveSpellObject;

    private float warmupDuration;
    private float castingDuration;
    private float startTime;
    private float elapsedTime;
    private float armLiftDuration = 0.4f;
    private float armLowerDuration = 0.2f;

    Transform casterCam_xfm;
    Transform cinemaCam_xfm;
    Transform cinemaCam_root;
    Transform cinemaCam_tracked;

    # endregion Private Instance Fields


    # region Private Instance Methods

    /// <summary>
    /// Casting timeline. Every Invoke below is issued after dramaticPause, so igniteTime and
    /// releaseTime count from the pause's end. With pause 0.3 and ignite 0.6, ignition happens at
    /// 0.9 s overall.
    /// </summary>
    IEnumerator Casting_Routine()
    {
        // start with a brief "Dramatic Pause"
        yield return new WaitForSeconds( dramaticPause );
        liveSpellObject.SendMessage( "OnContinueEffect", SendMessageOptions.DontRequireReceiver );


        // The casting animation, and anything associated with it, transpire in fractions of a second,
        //  so real, voice-acted commands of e.g. IGNITE, or RELEASE, just won't work.
        //  To get around this, we begin the casting cycle, and then timer-fire asynchronous events that look "in-sync" with the cast,
        //  at arbitrary points during the process. (Yay for Coroutines!)
        Invoke( "liftArm_CALLBACK", igniteTime - armLiftDuration );
        // The arm lift above is scheduled to finish at igniteTime, since it starts armLiftDuration
        // earlier.
        Invoke( "igniteFireball_CALLBACK", igniteTime );
        Invoke( "releaseFireball_CALLBACK", releaseTime );
        Invoke( "lowerArm_CALLBACK", releaseTime + 0.1f );


        // Waits castingDuration after the pause, matching warmupDuration = pause + casting.
        yield return new WaitForSeconds( castingDuration );

        if ( warmupDuration > 0f ) {
            liveSpellCaster.EndWarmupPhase( effectName, liveSpellObject );
        }
        liveSpellCaster.EngageCharacterMotor();
    }


    private static float GetCastingDuration( GameObject spellObject )
    {
        SpellEffectALRITRA spellScript = spellObject.GetComponent<SpellEffectALRITRA>();
        return ( spellScript != null ) ? spellScript.castingDuration : 0f;
    }

    #endregion Private Instance Methods


    #region Private Callback Functions


    private void liftArm_CALLBACK()
    {
        LiftRightArm( liveSpellCaster, armLiftDuration );
    }


    private void lowerArm_CALLBACK()
    {
        LowerRightArm( armLowerDuration );
    }


    private void igniteFireball_CALLBACK()
    {
        liveSpellCaster.ManufactureActionEvent();

        // A cinema camera is made only when this is the sole active effect of this name, so
        // overlapping casts don't stack cameras.
        if ( cinematicCamera.enable && liveSpellCaster.GetActiveEffectCountByName( effectName ) <= 1 ) {
            CreateCinemaCam();
        }
    }


    private void releaseFireball_CALLBACK()
    {
        liveSpellCaster.ManufactureReleaseEvent();
    }


    private void CreateCinemaCam()
    {
        Camera casterCam = findCasterCamera( liveSpellCaster.gameObject );

        if ( casterCam != null ) {
            Camera cinemaCam = cloneCinemaCamera( casterCam );
            cinemaCam_root = liveSpellCaster.transform.Find( HierarchyPath.BaseAnchor );
            casterCam_xfm = casterCam.transform;
            cinemaCam_xfm = cinemaCam.transform;

            StartCoroutine( CinemaCam_Routine() );
        }
    }


    private void DestroyCinemaCam()
    {
        if ( cinemaCam_xfm != null ) {
            // This also stops Casting_Routine, so the motor re-engage at its end won't run.
            StopAllCoroutines();
            // The clone is removed after a 2 s delay, not at once.
            Destroy( cinemaCam_xfm.gameObject, 2f );
        }
    }


    private static Camera findCasterCamera( GameObject caster )
    {
        ThirdPersonCamera_CS_ALRITRA casterCam = caster.GetComponent<ThirdPersonCamera_CS_ALRITRA>();
        // Null when the caster has no third-person camera component or its camera transform is
        // unset.
        return ( casterCam != null && casterCam.cameraTransform != null ) ? casterCam.cameraTransform.GetComponent<Camera>() : null;
    }


    private static Camera cloneCinemaCamera( Camera cam )
    {
        GameObject camClone = Instantiate<GameObject>( cam.gameObject );

        if ( camClone != null ) {
            Camera camScript = camClone.GetComponent<Camera>();
            if ( camScript != null ) {
                // Untagging the clone keeps it from being found as the main camera. The
                // listener is disabled so only one AudioListener is active, and depth + 1 draws
                // the clone over the caster camera.
                camScript.tag = "Untagged";
                camScript.GetComponent<AudioListener>().enabled = false;
                camScript.depth += 1;
            }

            return camScript;
        } else {
            return null;
        }
    }


    IEnumerator CinemaCam_Routine()
    {
        // first copy its position to the origin of the casting camera
        cinemaCam_xfm.position = casterCam_xfm.position;
        cinemaCam_xfm.rotation = casterCam_xfm.rotation;

        // wait for the projectile to spawn and setup its own tracking script, and register itself as the ObjectOfInterest
        while ( ALRITRACore.ObjectOfInterest == null ) {
            yield return null;
        }

        // track the object of interest
        cinemaCam_tracked = ALRITRACore.ObjectOfInterest.transform;

        // offset the zoom
        Vector3 aimVector = cinemaCam_root.position - liveSpellTarget.transform.position;
        aimVector.y = 0f;
        aimVector.Normalize();

        Vector3 updatedPos = cinemaCam_root.position + ( cinematicCamera.distanceOffset * aimVector );
        updatedPos.y += cinematicCamera.heightOffset;
        cinemaCam_xfm.position = updatedPos;
        cinemaCam_xfm.LookAt( cinemaCam_tracked.position );

        yield return null;

        // Ends when the tracked object is destroyed, since a destroyed Unity object compares equal
        // to null.
        while ( cinemaCam_tracked != null ) {
            Quaternion camRot = cinemaCam_xfm.rotation;
            Quaternion lookAtRot = Quaternion.LookRotation( cinemaCam_tracked.position - cinemaCam_xfm.position );
            float angle = Quaternion.Angle( camRot, lookAtRot );
            // The curve maps the remaining angle, in degrees, to a turn rate that is scaled by
            // frame time below.
            float bias = cinematicCamera.dampeningCurve.Evaluate( angle );

            cinemaCam_xfm.rotation = Quaternion.Slerp( camRot, lookAtRot, bias * Time.smoothDeltaTime );
            yield return null;
        }
    }


    #endregion Private Callback Functions


    #region Overrides of EffectResponderALRITRA

    public override void BeginEffectResponse( EffectResponderImplantALRITRA implant, GameObject target, GameObject effect )
    {
        liveSpellCaster = implant;
        liveSpellTarget = target;
        liveSpellObject = effect;

        castingDuration = GetCastingDuration( liveSpellObject );
        warmupDuration = dramaticPause + GetCastingDuration( liveSpellObject );

        #region Initial Casting Animation

        liveSpellCaster.DisengageCharacterMotor();

        // EndEffectResponse uses this delay before destroying the responder.
        endEffectDestroyDelay = 1f;
        if ( warmupDuration > 0f ) {
            liveSpellCaster.BeginWarmupPhase( effectName, liveSpellObject, warmupDuration );
        }
        
        StartCoroutine( Casting_Routine() );
        #endregion Initial Casting Animation
    }


    public override Transform GetConstraintTransform( EffectResponderImplantALRITRA implant, string constraintName )
    {
        switch ( constraintName ) {
            case "Missile Launch Anchor":
                return implant.transform.Find( HierarchyPath.RightHandMount );
            case "Casting Anchor":
                return implant.transform.Find( HierarchyPath.BaseAnchor );
            default:
                return null;
        }
    }


    public override void InterruptEffectResponse( EffectResponderImplantALRITRA implant )
    {
        // Uses the implant argument, not the stored caster, to restore movement.
        if ( implant != null ) {
            implant.EngageCharacterMotor();
        }

        // Before the base lowers the arm, so that its cleanup stays scheduled: the pending arm,
        // ignite and release callbacks of the interrupted spell don't fire.
        CancelInvoke();
        base.InterruptEffectResponse( implant );
        // Stops both the casting and camera routines. The camera clone remains until OnDestroy.
        StopAllCoroutines();
    }


    public override bool ModifyEffectParameters( EffectResponderImplantALRITRA implant, System.Object paramObject )
    {
        SparksOfTheTempest.SOTT_Parameters sottProjectileParams = paramObject as SparksOfTheTempest.SOTT_Parameters;

        if ( sottProjectileParams != null ) {
            // Each scale is ignored at or below 0.001. The centre offset is always added.
            if ( verticalScale > 0.001f ) {
                sottProjectileParams.verticalScale *= verticalScale;
            }
            if ( radialScale > 0.001f ) {
                sottProjectileParams.radialScale *= radialScale;
            }

            sottProjectileParams.ringCenterOffset += ringCenterOffset;
            return true;
        }

        return false;
    }


    public override void EndEffectResponse( EffectResponderImplantALRITRA implant )
    {
        Destroy( gameObject, endEffectDestroyDelay );
    }

    #endregion Overrides of EffectResponderALRITRA


    # region Overrides of ModPackCoreALRITRA

    /// <summary>
    /// Removes the camera clone whenever the responder is destroyed.
    /// </summary>
    void OnDestroy()
    {
        DestroyCinemaCam();
    }

    #endregion Overrides of ModPackCoreALRITRA
}
