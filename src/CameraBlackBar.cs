/*
 * Limits a camera's viewport so its visible area is no wider than targetAspect (width over
 * height), with black bars at the sides. The aspect step only narrows the rect and never adds bars
 * at the top or bottom. Awake applies GetCameraRect, which fits the device safe area. CampAspect
 * and GetCameraRectX form a second path that also clamps to a reduced safe area. Every returned
 * rect is in normalized viewport units from 0 to 1.
 */
using UnityEngine;

public class CameraBlackBar : MonoBehaviour
{
    private Camera cam;
    public const float targetAspect = 1.86f;

    private void Awake()
    {
        this.cam = GetComponent<Camera>();
        this.cam.rect = GetCameraRect();
    }

    /// <summary>
    /// Narrows a full rect and centres it only when width/height exceeds targetAspect. A 2400x1080
    /// screen has aspect 2.222 and ratio 1.195, so width becomes 0.837 and x becomes 0.082.
    /// </summary>
    private static Rect CampAspect(Rect rect, float width, float height)
    {
        float aspect = width / height;
        float aspectOverTarget = aspect / targetAspect;
        if (aspectOverTarget >= 1f)
        {
            float newWidth = 1f / aspectOverTarget;
            rect.width = newWidth;
            rect.x = (1f - newWidth) / 2f;
        }
        return rect;
    }

    public static Rect GetCameraRectX()
    {
        Rect rectCamera = CampAspect(new Rect(0.0f, 0.0f, 1f, 1f), Screen.width, Screen.height);

        Rect safeArea = Screen.safeArea;
        // Shrinks the safe area's height by 10% while keeping its bottom edge, so its top edge
        // moves down.
        safeArea.height *= 0.9f;
        Rect inSafeArea = new Rect(safeArea.xMin / Screen.width, safeArea.yMin / Screen.height, safeArea.width / Screen.width, safeArea.height / Screen.height);

        // Intersecting with the normalized safe area can change the aspect again, which is why the
        // rect is narrowed a second time below.
        rectCamera.xMin = Mathf.Max(rectCamera.xMin, inSafeArea.xMin);
        rectCamera.xMax = Mathf.Min(rectCamera.xMax, inSafeArea.xMax);
        rectCamera.yMin = Mathf.Max(rectCamera.yMin, inSafeArea.yMin);
        rectCamera.yMax = Mathf.Min(rectCamera.yMax, inSafeArea.yMax);

        float clippedAspect = rectCamera.width * Screen.width / (rectCamera.height * Screen.height);
        float widthScale = targetAspect / clippedAspect;

        if (widthScale < 1.0f)
        {
            rectCamera.x += rectCamera.width * (1.0f - widthScale) / 2;
            rectCamera.width *= widthScale;
        }


        float finalAspect = rectCamera.width * Screen.width / (rectCamera.height * Screen.height);
        Debug.Log(finalAspect);

        return rectCamera;
    }

    /// <summary>
    /// Works in safe-area pixels rather than full-screen ones, so centring happens inside the safe
    /// area and the vertical range is the safe area's own.
    /// </summary>
    public static Rect GetCameraRect()
    {
        float rectWidthSCREEN = Screen.width;
        float rectHeightSCREEN = Screen.height;


        Rect safeArea = Screen.safeArea;

        float currentAspectSAFEAREA = safeArea.width / safeArea.height;

        float widthScale = targetAspect / currentAspectSAFEAREA;
        Rect r = new Rect(safeArea.xMin / rectWidthSCREEN, safeArea.y / rectHeightSCREEN,
            safeArea.width / rectWidthSCREEN, safeArea.height / rectHeightSCREEN);
        if (widthScale < 1.0f)
        {
            // A 2200x1080 safe area on a 2400-wide screen gives widthScale 0.913. It loses 191 px,
            // so width is 0.837 and x moves right by 0.040.
            float widthChange = safeArea.width * (1.0f - widthScale);
            safeArea.width -= widthChange;
            r.width = safeArea.width / rectWidthSCREEN;
            r.x += widthChange / rectWidthSCREEN / 2f;
        }

        return r;
    }
}
