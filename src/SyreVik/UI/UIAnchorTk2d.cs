/*
 * Builds tk2d camera anchors for the UI layer. CreateAnchor makes a new GameObject named after the
 * anchor and attaches a tk2dCameraAnchor bound to the given camera. The anchor's screen point is
 * chosen by matching that same name in GetSide.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SyreVik.UI
{
    public class UIAnchorTk2d : UIBaseAnchor
    {
        #region implemented abstract members of UIBaseAnchor

        public override Transform CreateAnchor(string anchorName, Camera targetCamera)
        {
            GameObject newAnchor = new GameObject(anchorName);
            tk2dCameraAnchor t = newAnchor.AddComponent<tk2dCameraAnchor>();
            t.AnchorCamera = targetCamera;
            t.AnchorPoint = GetSide(anchorName);
            // x and y start at zero and the depth along z is 10.
            t.transform.localPosition = new Vector3(0, 0, 10f);
            return newAnchor.transform;
        }
        #endregion

        /// <summary>
        /// Maps the nine anchor names to tk2d anchor points by exact, case-sensitive string match.
        /// Any other name, for example "AnchorMiddle" or "anchorcenter", gives MiddleCenter, the
        /// same result as "AnchorCenter".
        /// </summary>
        public tk2dBaseSprite.Anchor GetSide(string anchorName)
        {
            // Default kept when no branch matches, so an unknown name still gives a centred anchor
            // instead of an error.
            tk2dBaseSprite.Anchor anchorSide = tk2dBaseSprite.Anchor.MiddleCenter;

            if (anchorName == "AnchorBottom")
            {
                anchorSide = tk2dBaseSprite.Anchor.LowerCenter;
            }
            else if (anchorName == "AnchorBottomLeft")
            {
                anchorSide = tk2dBaseSprite.Anchor.LowerLeft;
            }
            else if (anchorName == "AnchorBottomRight")
            {
                anchorSide = tk2dBaseSprite.Anchor.LowerRight;
            }
            else if (anchorName == "AnchorCenter")
            {
                anchorSide = tk2dBaseSprite.Anchor.MiddleCenter;
            }
            else if (anchorName == "AnchorCenterLeft")
            {
                anchorSide = tk2dBaseSprite.Anchor.MiddleLeft;
            }
            else if (anchorName == "AnchorCenterRight")
            {
                anchorSide = tk2dBaseSprite.Anchor.MiddleRight;
            }
            else if (anchorName == "AnchorTop")
            {
                anchorSide = tk2dBaseSprite.Anchor.UpperCenter;
            }
            else if (anchorName == "AnchorTopLeft")
            {
                anchorSide = tk2dBaseSprite.Anchor.UpperLeft;
            }
            else if (anchorName == "AnchorTopRight")
            {
                anchorSide = tk2dBaseSprite.Anchor.UpperRight;
            }
            return anchorSide;
        }
    }
}
