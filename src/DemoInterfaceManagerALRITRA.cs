/*
 * Runs an immediate-mode GUI overlay: a bottom bar of action buttons taken from child
 * DemoButtonBarALRITRA components, arrows and keys that page between bars, a hover info box, an
 * FPS readout, a watermark, fading text messages, and an interrupt button shown while the avatar
 * is warming up. Awake collects the bars and Start sorts them by name, so the shared index
 * currentBar means the same bar to the keyboard handling in Update, the drawing in OnGUI and the
 * paging methods. OnGUI records which control the mouse is over during Repaint, and that record
 * decides on the next pass whether the info box shows and what it says. Both key presses and
 * clicks reach actions through OnButton, which range-checks the index before calling Launch.
 */
using UnityEngine;
using System;

[AddComponentMenu("")]
public class DemoInterfaceManagerALRITRA : MonoBehaviour {
	/// <summary>
	/// Values from 1 upward stand for an action index plus one, so BUTTON_1 is action 0; NONE is 0
	/// and means no control is hovered.
	/// </summary>
	private enum ButtonID {
		NONE = 0,
		BUTTON_1,
		BUTTON_2,
		BUTTON_3,
		BUTTON_4,
		BUTTON_5,
		BUTTON_6,
		BUTTON_7,
		BUTTON_8,
		HELP,
		BAR_LABEL,
		UP_ARROW,
		DOWN_ARROW,
	}
	
	/// <summary>
	/// Start fills this from the scene's SceneManager if it is left unassigned.
	/// </summary>
	public EffectResponderImplantALRITRA playerAvatar; // this is an extra reference needed to access the state of the avatar during warmup...
	
	// - - - - - - - - - - - - - - - - - - - - - - - - - - - - -
	
	private DemoButtonBarALRITRA[] buttonBars;
	/// <summary>
	/// Index into buttonBars; paging wraps it at both ends so it stays in range.
	/// </summary>
	private int currentBar;
	
	public Texture helpTexture;
	public TextAsset helpDescription;
	public Texture interruptTexture;
	public Texture previousBarTexture;
	public Texture nextBarTexture;
	
	public Texture2D infoBoxBackgroundTexture;
	public Texture2D buttonBackgroundTexture;
	public Font messageFont;
	
	private Rect infoBoxRect;
	private GUIStyle infoBoxStyle;
	private GUIStyle infoBoxTextAreaStyle;
	private GUIContent infoBoxTextAreaStyleContent = new GUIContent();
	private bool showInfoBox;
	private string infoBoxText = string.Empty;
	
	private Rect buttonBarRect;
	private GUIStyle barStyle;
	private GUIStyle buttonStyle;
	private GUIStyle arrowStyle;
	private GUIStyle barLabelStyle;
	private GUIStyle messageStyle;
	
	/// <summary>
	/// Reset at the start of each Repaint, then set by whichever control the mouse is over;
	/// last_rollover_what holds the value the info box text was last built for, so the text is
	/// rebuilt only when the hover target changes.
	/// </summary>
	private ButtonID rollover_what;
	private ButtonID last_rollover_what;
	
	/// <summary>
	/// Measured in scaled time, because fpsElapsed adds Time.deltaTime; at time scale 0 it stops
	/// growing and the readout holds its last value.
	/// </summary>
	private float fpsInterval = 0.5f;
	private float fpsElapsed;
	private string framesPerSecond = "0.00";
	private int frameCount;
	
	private float accumTime;
	
	/// <summary>
	/// Hold up to three messages and their fade values; they are refreshed only on Layout events,
	/// so the Layout and Repaint passes of one frame lay out the same labels.
	/// </summary>
	private string[] messages = new string[ 3 ];
	private float[] messageFades = new float[ 3 ];
	
	/// <summary>
	/// The t key steps through these in order, so a pause (0) follows both normal and half speed.
	/// </summary>
	private float[] timeScales = { 1.0f, 0.0f, 0.5f, 0.0f };
	private int timeIndex;
	
	// - - - - - - - - - - - - - - - - - - - - - - - - - - - - -
	
	void Awake() {
		buttonBars = GetComponentsInChildren<DemoButtonBarALRITRA>();
		// Needs at least one DemoButtonBarALRITRA child, because integer modulo by a zero length
		// throws.
		currentBar = currentBar % buttonBars.Length;
	}
	
	// - - - - - - - - - - - - - - - - - - - - - - - - - - - - -
	
	void Start() {
		ResolvePlayerAvatar();
		// Sorting by GameObject name sets the paging order, independent of hierarchy order.
		Array.Sort( buttonBars, CompareObjectsByName );
	}
	
	// - - - - - - - - - - - - - - - - - - - - - - - - - - - - -
	
	void Update() {
		// Only one branch runs per frame, so h, t and the page keys take priority over digit keys
		// pressed in the same frame.
		if( Input.anyKeyDown ) {
			if( Input.GetKeyDown( "h" ) ) {
				ALRITRACore.ToggleGUIGraphicsVisibility();
				
			} else if( Input.GetKeyDown( "t" ) ) {
				timeIndex = ( timeIndex + 1 ) % timeScales.Length;
				Time.timeScale = timeScales[ timeIndex ];
				
				ALRITRACore.DisplayTextMessage( "Time.timeScale = " + Time.timeScale );
				
			} else if( Input.GetKeyDown( KeyCode.PageUp ) ) {
				GoToPreviousBarPage();
				
			} else if( Input.GetKeyDown( KeyCode.PageDown ) ) {
				GoToNextBarPage();
				
			} else {
				// Digit keys 1 to 9 map to action indices 0 to 8; the cap of 9 stops at Alpha9,
				// since Alpha1 + 8 is Alpha9. Pressing 3 gives i = 2 and launches the third
				// action.
				for( int i=0; i < buttonBars[ currentBar ].actions.Length && i < 9; ++i ) {
					if( Input.GetKeyDown( (KeyCode)( (int) KeyCode.Alpha1 + i ) ) ) {
						OnButton( i );
						break;
					}
				}
			}
		}
		
		// calculate framerate...
		
		fpsElapsed += Time.deltaTime;
		// deltaTime is scaled, so timeScale / deltaTime gives the real per-frame rate; at scale
		// 0.5 and a real 1/60 s frame, 0.5 / (1/120) = 60. A paused frame (scale 0) has no
		// deltaTime to divide by, so it isn't counted.
		if( Time.deltaTime > 0.0f ) {
			accumTime += Time.timeScale / Time.deltaTime;
			frameCount += 1;
		}
		
		if( fpsElapsed > fpsInterval ) {
			// Averages the per-frame rates instead of dividing the frame count by elapsed time;
			// two frames at 60 and 30 give 45.
			var v = accumTime / frameCount;
			framesPerSecond = string.Format( "FPS: {0:F2}", v );
			
			accumTime = 0.0f;
			frameCount = 0;
			fpsElapsed = 0.0f;
		}
	}
	
	// - - - - - - - - - - - - - - - - - - - - - - - - - - - - -
	
	void OnGUI() {
		// The h key in Update toggles this hidden state.
		if( ALRITRACore.GUIGraphicsAreHidden() ) {
			return;
		}
		
		// setup gui styles...
		if( infoBoxStyle == null ) {
			infoBoxStyle = new GUIStyle( GUI.skin.GetStyle( "Box" ) );
			if( infoBoxBackgroundTexture != null ) {
				infoBoxStyle.normal.background = infoBoxBackgroundTexture;
			}
		}
		
		if( infoBoxTextAreaStyle == null ) {
			infoBoxTextAreaStyle = new GUIStyle( GUI.skin.GetStyle( "Label" ) );
			infoBoxTextAreaStyle.richText = true;
		}
		
		if( buttonStyle == null ) {
			buttonStyle = new GUIStyle( GUI.skin.GetStyle( "Button" ) );
			buttonStyle.margin = new RectOffset( 2, 2, 2, 2 );
			buttonStyle.padding = new RectOffset( 6, 6, 3, 3 );
		}
		
		if( arrowStyle == null ) {
			arrowStyle = new GUIStyle( GUI.skin.GetStyle( "Button" ) );
			arrowStyle.margin = new RectOffset( 0, 0, 0, 0 );
			arrowStyle.padding = new RectOffset( 0, 0, 0, 0 );
		}
		
		if( barLabelStyle == null ) {
			barLabelStyle = new GUIStyle( GUI.skin.GetStyle( "Label" ) );
			barLabelStyle.margin = new RectOffset( 2, 2, 2, 2 );
			barLabelStyle.padding = new RectOffset( 6, 6, 3, 3 );
			barLabelStyle.alignment = TextAnchor.MiddleLeft;
		}
		
		if( barStyle == null ) {
			barStyle = new GUIStyle( GUI.skin.GetStyle( "Button" ) );
			barStyle.normal.background = buttonBackgroundTexture;
			barStyle.normal.textColor = new Color( 1.0f, 0.0f, 0.0f, 0.5f );
			barStyle.onNormal.textColor = new Color( 1.0f, 0.0f, 0.0f, 0.5f );
			barStyle.hover.background = buttonBackgroundTexture;
			barStyle.hover.textColor = new Color( 0.0f, 1.0f, 0.0f, 0.5f );
		}
		
		if( messageStyle == null ) {
			messageStyle = new GUIStyle( GUI.skin.GetStyle( "Label" ) );
			messageStyle.font = messageFont;
			messageStyle.fontSize = 18;
			messageStyle.margin = new RectOffset( 0, 0, 0, 0 );
			messageStyle.padding = new RectOffset( 1, 1, 1, 1 );
			messageStyle.richText = true;
		}
		
		// The info box is a third of the screen width clamped to 220 to 320 pixels: 1920 gives
		// 640, clamped to 320, and 600 gives 200, raised to 220.
		var w = Mathf.Ceil( Screen.width / 3.0f );
		if( w < 220.0f) {
			w = 220.0f;
		} else if( w > 320.0f ) {
			w = 320.0f;
		}
		
		var h = 400;
		
		// The bar starts 44 pixels above the bottom edge; its 48-pixel height runs past the
		// screen.
		buttonBarRect = new Rect( 0.0f, Screen.height - 44, Screen.width, 48.0f );
		infoBoxRect = new Rect( Screen.width - ( w + 4.0f ), Screen.height - 40 - 4 - h, w, h );
		
		// display watermark message...
		
		if( playerAvatar != null && playerAvatar.InWarmupPhase() ) {
			GUI_InterruptButton();
		}
		
		GUI_DisplayFPS();
		GUI_DisplayWatermark();
		GUI_TextMessages();
		
		// button bar...
		
		if( Event.current.type == EventType.Repaint ) {
			// Cleared only on Repaint because MouseOverLastPaintedControl can be true only then;
			// the controls drawn after this set it again if the mouse is over one.
			rollover_what = ButtonID.NONE;
		}
		
		GUILayout.BeginArea( buttonBarRect );
		GUILayout.BeginHorizontal( barStyle );
		
		var prevColor = GUI.color;
		var prevBackgroundColor = GUI.backgroundColor;
		var prevContentColor = GUI.contentColor;
		
		// The whole bar is drawn at half alpha unless the mouse was over one of its controls on
		// the last Repaint.
		GUI.color = new Color( 1.0f, 1.0f, 1.0f, showInfoBox ? 1.0f : 0.5f );
		GUI.backgroundColor = buttonBars[ currentBar ].backgroundColor;
		GUI.contentColor = buttonBars[ currentBar ].contentColor;
		
		GUILayout.FlexibleSpace();
		
		// Clicking the bar label also advances to the next bar.
		if( GUILayout.Button( buttonBars[ currentBar ].barName + ":", barLabelStyle, GUILayout.Height( 38.0f ) ) ) {
			GoToNextBarPage();
			
			rollover_what = last_rollover_what = ButtonID.NONE; // resets both so the next item is properly recorded as invoked...
			showInfoBox = false;
			infoBoxText = " ";
			
		} else if( MouseOverLastPaintedControl() ) {
			rollover_what = ButtonID.BAR_LABEL;
		}
		
		for( int i=0; i < buttonBars[ currentBar ].actions.Length; ++i ) {
			var a = buttonBars[ currentBar ].actions[ i ];
			// Null slots draw nothing but keep their index, so the button numbers still match the
			// digit keys.
			if( a == null ) {
				continue;
			}
			
			if( a.effectInfo.iconTexture == null ) {
				// Buttons without an icon show their 1-based number, the same digit that launches
				// them.
				if( GUILayout.Button( string.Empty + ( i + 1 ), GUILayout.MinWidth( 38.0f ), GUILayout.Height( 38.0f ) ) ) {
					OnButton( i );
				}
			} else {
				if( GUILayout.Button( a.effectInfo.iconTexture, buttonStyle ) ) {
					OnButton( i );
				}
			}
			if( MouseOverLastPaintedControl() ) {
				rollover_what = (ButtonID) ( i + 1 );
			}
		}
		
		GUILayout.BeginVertical( barStyle );
		if( GUILayout.Button( previousBarTexture, arrowStyle, GUILayout.Width( 32.0f ), GUILayout.Height( 16.0f ) ) ) {
			GoToPreviousBarPage();
		}
		
		if( MouseOverLastPaintedControl() ) {
			rollover_what = ButtonID.UP_ARROW;
		}
		
		if( GUILayout.Button( nextBarTexture, arrowStyle, GUILayout.Width( 32.0f ), GUILayout.Height( 16.0f ) ) ) {
			GoToNextBarPage();
		}
		
		if( MouseOverLastPaintedControl() ) {
			rollover_what = ButtonID.DOWN_ARROW;
		}
		GUILayout.EndVertical();
		
		// show help button...
		GUILayout.Space( 16.0f );
		// A click on the help button does nothing; only hovering it matters, because that shows
		// the help text.
		if( helpTexture != null ) {
			GUIContent content = new GUIContent( helpTexture, "A little help." );
			GUILayout.Button( content, buttonStyle );
			if( MouseOverLastPaintedControl() ) {
				rollover_what = ButtonID.HELP;
			}
		}
		
		GUILayout.FlexibleSpace();
		
		// The bar colours are restored before the area closes, so later GUI drawing is not tinted.
		GUI.contentColor = prevContentColor;
		GUI.backgroundColor = prevBackgroundColor;
		GUI.color = prevColor;
		
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
		
		// show info box for roll-over stuff...
		
		if( showInfoBox ) {
			if( last_rollover_what != rollover_what ) {
				// Hovering either paging arrow shows the help text as well.
				if( rollover_what == ButtonID.HELP || rollover_what == ButtonID.UP_ARROW || rollover_what == ButtonID.DOWN_ARROW ) {
					if( helpDescription != null ) {
						infoBoxText = helpDescription.text;
					} else {
						infoBoxText = "[Demo Help Description Goes Here]";
					}
					infoBoxText = "<color=#ffd200>" + "HELP" + "</color>" + "\n\n" + infoBoxText;
					
				} else if( rollover_what == ButtonID.BAR_LABEL ) {
					if( buttonBars[ currentBar ].description != null ) {
						infoBoxText = buttonBars[ currentBar ].description.text;
					} else {
						infoBoxText = "[Current Bar Description Goes Here]";
					}
					infoBoxText = "<color=#ffd200>" + buttonBars[ currentBar ].barName + "</color>" + "\n\n" + infoBoxText;
					
				} else if( rollover_what == ButtonID.NONE ) {
					infoBoxText = string.Empty;
					
				} else {
					var index = (int) rollover_what - 1;
					var action = buttonBars[ currentBar ].actions[ index ];
					if( action.effectInfo.description != null ) {
						infoBoxText = action.effectInfo.description.text;
					} else {
						infoBoxText = string.Empty;
					}
					// Falls back to the 1-based button number; hovering action index 2 gives
					// "Button 3".
					if( infoBoxText == string.Empty ) {
						infoBoxText = "Button " + (int) rollover_what;
					}
					infoBoxText = "<color=#ffd200>" + action.effectInfo.title + "</color>" + "\n\n" + infoBoxText;
				}
				
				last_rollover_what = rollover_what;
			}
			
			// The text is empty when nothing is hovered, so no box is drawn.
			if( infoBoxText != string.Empty ) {
				// adjust infoBoxRect based on actual text size...
				
				infoBoxTextAreaStyleContent.text = infoBoxText;
				// Measures the wrapped text height at the box width w, so the box fits its text.
				var textHeight = infoBoxTextAreaStyle.CalcHeight( infoBoxTextAreaStyleContent, w );
				
				int crapLeft = 4;
				int crapBottom = Screen.height - crapLeft - 40;
				
				// The box keeps its bottom edge 44 pixels above the screen bottom and grows
				// upward: at height 1080 with textHeight 100, the bottom is 1036 and the top 918.
				infoBoxRect = Rect.MinMaxRect( Screen.width - ( w + crapLeft ), crapBottom - ( textHeight + 18.0f ), Screen.width - crapLeft, crapBottom );
				
				GUILayout.BeginArea( infoBoxRect );
				GUILayout.BeginHorizontal( infoBoxStyle );
				
				GUILayout.TextArea( infoBoxText, infoBoxTextAreaStyle, GUILayout.ExpandHeight( true ) );
				
				GUILayout.EndHorizontal();
				GUILayout.EndArea();
			}
		}
		
		if( Event.current.type == EventType.Repaint ) {
			// Set at the end of Repaint, so the info box appears one frame after hovering begins
			// and is used by every event of the next frame.
			showInfoBox = ( rollover_what != ButtonID.NONE );
		}
	}
	
	// - - - - - - - - - - - - - - - - - - - - - - - - - - - - -
	
	public void GoToPreviousBarPage() {
		// Going back from bar 0 wraps to the last bar.
		currentBar = ( currentBar == 0 ) ? ( buttonBars.Length - 1 ) : ( currentBar - 1 );
		ALRITRACore.DisplayTextMessage( "Switching to " + buttonBars[ currentBar ].barName + " effects" );
	}
	
	// - - - - - - - - - - - - - - - - - - - - - - - - - - - - -
	
	public void GoToNextBarPage() {
		currentBar = ( currentBar + 1 ) % buttonBars.Length;
		ALRITRACore.DisplayTextMessage( "Switching to " + buttonBars[ currentBar ].barName + " effects" );
	}
	
	// - - - - - - - - - - - - - - - - - - - - - - - - - - - - -
	
	private void OnButton( int which ) {
		// Rejects out-of-range indices from either caller before the array is indexed.
		if( which < 0 || which >= buttonBars[ currentBar ].actions.Length ) {
			return;
		}
		
		if( buttonBars[ currentBar ].actions[ which ] != null ) {
			buttonBars[ currentBar ].actions[ which ].Launch();
		}
	}
	
	// - - - - - - - - - - - - - - - - - - - - - - - - - - - - -
	
	private void GUI_DisplayFPS() {
		// The FPS label sits in a 100 by 50 pixel area at the top left.
		GUILayout.BeginArea( Rect.MinMaxRect( 4.0f, 4.0f, 104.0f, 54.0f ) );
		GUILayout.BeginHorizontal();
		
		var prevColor = GUI.color;
		GUI.color = new Color( 1.0f, 1.0f, 1.0f, 0.5f );
		
		GUILayout.Label( framesPerSecond, messageStyle );
		
		GUI.color = prevColor;
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
	}
	
	// - - - - - - - - - - - - - - - - - - - - - - - - - - - - -
	
	private void GUI_DisplayWatermark() {
		GUILayout.BeginArea( Rect.MinMaxRect( Screen.width - 154.0f, 4.0f, Screen.width - 4.0f, 54.0f ) );
		GUILayout.BeginHorizontal();
		
		var prevColor = GUI.color;
		GUI.color = new Color( 1.0f, 1.0f, 1.0f, 0.5f );
		
		GUILayout.FlexibleSpace();
		GUILayout.Label( "ReadyMadeFX", messageStyle );
		
		GUI.color = prevColor;
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
	}
	
	// - - - - - - - - - - - - - - - - - - - - - - - - - - - - -
	
	private void GUI_InterruptButton() {
		// The interrupt button sits in a 60-pixel square at the top right, above the watermark
		// area.
		GUILayout.BeginArea( Rect.MinMaxRect( Screen.width - 64.0f, 4.0f, Screen.width - 4.0f, 64.0f ) );
		GUILayout.BeginHorizontal( barStyle );
		
		GUIContent content = new GUIContent( interruptTexture, "Interrupt Effect." );
		var prevColor = GUI.color;
		GUI.color = new Color( 1.0f, 1.0f, 1.0f, 1.0f );
		
		if( GUILayout.Button( content ) ) {
			ALRITRACore.DisplayTextMessage( "Effect Warmup Interrupted: [" + playerAvatar.GetWarmupEffectName() + "]" );
			playerAvatar.InterruptEffectWarmup();
		}
		
		GUI.color = prevColor;
		
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
	}
	
	// - - - - - - - - - - - - - - - - - - - - - - - - - - - - -
	
	private void GUI_TextMessages() {
		// Within 0.5 the message fades in; after that it stays at full until timeout - 2, then
		// fades out linearly to 0 at timeout. With fade 4, 1 - (4 - 3) / 2 gives 0.5, and slot 1
		// is then scaled by 0.9.
		float timeout = 5.0f;
		if( Event.current.type == EventType.Layout ) {
			for( uint i = 0; i < 3; ++i ) {
				var fade = 0.0f;
				var msg = ALRITRACore.GetDisplayMessage( i, ref fade );
				if( msg == null || fade > timeout ) {
					messages[ i ] = null;
					
				} else {
					messages[ i ] = msg;
					
					if( fade < 0.5f ) {
						messageFades[ i ] = fade * 2.0f;
					} else if( fade < timeout - 2.0f ) {
						messageFades[ i ] = 1.0f;
					} else {
						messageFades[ i ] = 1.0f - ( fade - ( timeout - 2.0f ) ) / 2.0f;
					}
					
					messageFades[ i ] *= ( 1.0f - (float) i * 0.1f );
				}
			}
		}
		
		// Messages are drawn centred in the bottom 116 pixels, so they overlap the button bar.
		GUILayout.BeginArea( Rect.MinMaxRect( 0.0f, Screen.height - 116.0f, Screen.width, Screen.height ) );
		GUILayout.BeginVertical( messageStyle );
		
		for( uint i = 0; i < 3; ++i ) {
			if( messages[ i ] != null ) {
				var prevColor = GUI.color;
				GUI.color = new Color( 1.0f, 1.0f, 1.0f, messageFades[ i ] * 0.8f );
				
				GUILayout.BeginHorizontal();
				GUILayout.FlexibleSpace();
				
				GUILayout.Label( messages[ i ], messageStyle );
				
				GUILayout.FlexibleSpace();
				GUILayout.EndHorizontal();
				
				GUI.color = prevColor;
			}
		}
		
		GUILayout.EndVertical();
		GUILayout.EndArea();
	}
	
	// - - - - - - - - - - - - - - - - - - - - - - - - - - - - -
	
	private void ResolvePlayerAvatar() {
		if( playerAvatar != null ) {
			return;
		}
		
		// Looks up the scene's SceneManager component and takes the responder from its
		// playerAvatar object.
		var sceneManager = FindObjectOfType( typeof( SceneManager ) ) as SceneManager;
		if( sceneManager != null && sceneManager.playerAvatar != null ) {
			playerAvatar = sceneManager.playerAvatar.GetComponent<EffectResponderImplantALRITRA>();
		}
	}
	
	// - - - - - - - - - - - - - - - - - - - - - - - - - - - - -
	
	private static bool MouseOverLastPaintedControl() {
		// get current mouse position...
		var mp = Input.mousePosition;
		// The mouse position can be negative when the pointer is outside the window to the left or
		// below.
		if( mp.x < 0.0f || mp.y < 0.0f ) {
			return false;
		}
		
		// check if mouse is within the bounds of our viewing camera...NOTE: this might not be what we really want...but it should work for normal deploys...
		if( Camera.main != null ) {
			if( mp.x >= Camera.main.pixelWidth || mp.y >= Camera.main.pixelHeight ) {
				return false;
			}
		}
		
		// check if mouse is within the bounds of the last painted gui control in the repaint event mode...
		return ( Event.current.type == EventType.Repaint && GUILayoutUtility.GetLastRect().Contains( Event.current.mousePosition ) );
	}
	
	// - - - - - - - - - - - - - - - - - - - - - - - - - - - - -
	
	private static int CompareObjectsByName( UnityEngine.Object a, UnityEngine.Object b ) {
		// The result decides the order of the bars in buttonBars.
		return string.Compare( a.name, b.name );
	}
}
