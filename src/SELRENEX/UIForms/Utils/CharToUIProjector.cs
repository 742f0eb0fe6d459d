/*
 * Draws a character camera into the screen area covered by a UI rectangle. Start blanks the
 * camera's culling mask so it draws nothing by itself. Each Update starts a coroutine that waits
 * for the end of the frame, fits the camera's viewport to the rectangle, enables the chosen
 * layers, renders once by hand and blanks the mask again.
 */
using UnityEngine;
using System.Collections;

namespace SELRENEX.UIForms.Utils
{
    public class CharToUIProjector : MonoBehaviour {
        public Camera CharacterCamera;
        public CharacterPointerByType[] Characters;
        public LayerMask CameraLayerMask;

        public RectTransform parentRect;

        Rect cameraRect;

        void Start()
        {
            CharacterCamera.cullingMask = 0;
        }

        void Update()
        {
            if (parentRect != null)
            {
                StartCoroutine(WaitForEndOfFrameAndRender());
            }
        }

        IEnumerator WaitForEndOfFrameAndRender()
        {
            yield return new WaitForEndOfFrame();
            if (parentRect != null && parentRect.gameObject.activeInHierarchy)
            {
                Vector3[] fourCornersArray = new Vector3[4];
                parentRect.GetWorldCorners(fourCornersArray);

                // Corners 0 and 2 are opposite corners. For example, a 400×300 rectangle centred
                // on a 1600×900 screen gives a size of 0.25×0.333 and a centre of 0.5, 0.5.
                cameraRect.size = new Vector2(Mathf.Abs(fourCornersArray[0].x - fourCornersArray[2].x) / Screen.width, Mathf.Abs(fourCornersArray[0].y - fourCornersArray[2].y) / Screen.height);
                cameraRect.center = new Vector2((fourCornersArray[0].x + fourCornersArray[2].x) * 0.5f / Screen.width, (fourCornersArray[0].y + fourCornersArray[2].y) * 0.5f / Screen.height);
                
                CharacterCamera.rect = cameraRect;
                CharacterCamera.cullingMask = CameraLayerMask;
                CharacterCamera.Render();
                CharacterCamera.cullingMask = 0;
            }

        }

       
    }
}
