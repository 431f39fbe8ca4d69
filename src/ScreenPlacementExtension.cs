/*
 * Moves a GameObject or Transform to a screen anchor, such as a corner, an edge midpoint or the
 * centre, offset by a pixel amount. Each public overload forwards to DoScreenPlacement and fills
 * in Camera.main and a zero offset when those arguments are left out. The target keeps its current
 * depth relative to the camera.
 */
using UnityEngine;

public static class ScreenPlacementExtension {

    public static void ScreenPlacement(this GameObject target, ScreenPosition position) {
        target.transform.DoScreenPlacement(position, Vector2.zero, Camera.main);
    }

    public static void ScreenPlacement(this GameObject target, ScreenPosition position, Camera renderingCamera) {
        target.transform.DoScreenPlacement(position, Vector2.zero, renderingCamera);
    }

    public static void ScreenPlacement(this GameObject target, ScreenPosition position, Vector2 pixelsFromEdge) {
        target.transform.DoScreenPlacement(position, pixelsFromEdge, Camera.main);
    }

    public static void ScreenPlacement(this GameObject target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera) {
        target.transform.DoScreenPlacement(position, pixelsFromEdge, renderingCamera);
    }

    public static void ScreenPlacement(this Transform target, ScreenPosition position) {
        target.transform.DoScreenPlacement(position, Vector2.zero, Camera.main);
    }

    public static void ScreenPlacement(this Transform target, ScreenPosition position, Camera renderingCamera) {
        target.transform.DoScreenPlacement(position, Vector2.zero, renderingCamera);
    }

    public static void ScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge) {
        target.transform.DoScreenPlacement(position, pixelsFromEdge, Camera.main);
    }

    public static void ScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera) {
        target.transform.DoScreenPlacement(position, pixelsFromEdge, renderingCamera);
    }

    static void DoScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera) {
        Vector3 newPos = Vector3.zero;
        // The screen point's z is the distance along z from the camera to the target, so the
        // target stays on its present plane; a camera at z -10 and a target at z 0 give a depth of
        // 10.
        float targetPlaneZ = -renderingCamera.transform.position.z + target.position.z;
        // Screen x and y count from the lower left corner. The offset moves inward from the edge
        // it is measured against; on the middle row it is subtracted from y, and on the middle
        // column it is added to x.
        switch (position) {
            case ScreenPosition.UpperLeft:
                newPos = renderingCamera.ScreenToWorldPoint(new Vector3(pixelsFromEdge.x, Screen.height - pixelsFromEdge.y, targetPlaneZ));
                break;
            case ScreenPosition.UpperMiddle:
                // Screen.width / 2 is integer division. On an 800x600 screen with offset (10, 20),
                // UpperMiddle uses pixel point (410, 580), and an odd width such as 801 still
                // centres at 400.
                newPos = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width / 2 + pixelsFromEdge.x, Screen.height - pixelsFromEdge.y, targetPlaneZ));
                break;
            case ScreenPosition.UpperRight:
                newPos = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width - pixelsFromEdge.x, Screen.height - pixelsFromEdge.y, targetPlaneZ));
                break;
            case ScreenPosition.Left:
                newPos = renderingCamera.ScreenToWorldPoint(new Vector3(pixelsFromEdge.x, Screen.height / 2 - pixelsFromEdge.y, targetPlaneZ));
                break;
            case ScreenPosition.Middle:
                newPos = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width / 2 + pixelsFromEdge.x, Screen.height / 2 - pixelsFromEdge.y, targetPlaneZ));
                break;
            case ScreenPosition.Right:
                newPos = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width - pixelsFromEdge.x, Screen.height / 2 - pixelsFromEdge.y, targetPlaneZ));
                break;
            case ScreenPosition.LowerLeft:
                // LowerLeft uses the offset directly as the pixel point, so (10, 20) maps to (10,
                // 20).
                newPos = renderingCamera.ScreenToWorldPoint(new Vector3(pixelsFromEdge.x, pixelsFromEdge.y, targetPlaneZ));
                break;
            case ScreenPosition.LowerMiddle:
                newPos = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width / 2 + pixelsFromEdge.x, pixelsFromEdge.y, targetPlaneZ));
                break;
            case ScreenPosition.LowerRight:
                newPos = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width - pixelsFromEdge.x, pixelsFromEdge.y, targetPlaneZ));
                break;
        }

        // A ScreenPosition value with no case leaves newPos at zero, which moves the target to the
        // world origin.
        target.transform.position = newPos;

    }
}
