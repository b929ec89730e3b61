/*
 * Rotates this object to follow the device gyroscope. AttachGyro captures the start state in a
 * fixed order: the screen-orientation fix, the horizontal calibration, this object's heading, and
 * then the reference rotation built from the first two. While attached, Update slerps each frame
 * toward cameraBase * converted(referance * attitude) * orientation fix, and ForceUpdate applies
 * that target at once. DetachGyro only stops the per-frame updates and keeps the captured state.
 */
using UnityEngine;

public class GyroController : MonoBehaviour
{
private bool isGyroEnabled = false;

/// <summary>
/// Scales the Slerp factor in Update, t = Time.deltaTime * LerpSpeed. At 1 and 60 fps the object
/// closes about 1/60 of the gap per frame, and a t of 1 or more snaps to the target.
/// </summary>
public float LerpSpeed = 1f;

private readonly Quaternion baseIdentity = Quaternion.Euler(90f, 0f, 0f);

private readonly Quaternion landscapeRight = Quaternion.Euler(0f, 0f, 90f);

private readonly Quaternion landscapeLeft = Quaternion.Euler(0f, 0f, -90f);

private readonly Quaternion upsideDown = Quaternion.Euler(0f, 0f, 180f);

private Quaternion cameraBase = Quaternion.identity;

private Quaternion calibration = Quaternion.identity;

private Quaternion baseOrientation = Quaternion.Euler(90f, 0f, 0f);

private Quaternion baseOrientationRotationFix = Quaternion.identity;

private Quaternion referanceRotation = Quaternion.identity;



protected void Update()
{
    if (isGyroEnabled)
    {
        transform.rotation = Quaternion.Slerp(transform.rotation, cameraBase * (ConvertRotation(referanceRotation * Input.gyro.attitude) * GetRotFix()), Time.deltaTime * LerpSpeed);
    }
       
}

public void ForceUpdate()
{
    transform.rotation = cameraBase * (ConvertRotation(referanceRotation * Input.gyro.attitude) * GetRotFix());
}

public void AttachGyro()
{
    isGyroEnabled = true;
    // Must run first, because UpdateCalibration reads baseOrientationRotationFix and
    // RecalculateReferenceRotation reads baseOrientation.
    ResetBaseOrientation();
    UpdateCalibration(true);
    UpdateCameraBaseRotation(true);
    RecalculateReferenceRotation();
}

public void DetachGyro()
{
    isGyroEnabled = false;
}

private void UpdateCalibration(bool onlyHorizontal)
{
    if (onlyHorizontal)
    {
        // This is the device's backward axis in gyro space. Its z part is dropped so only the
        // horizontal heading is calibrated. A device pointing straight along z projects to zero,
        // and calibration then falls back to identity.
        var fw = (Input.gyro.attitude) * (-Vector3.forward);
        fw.z = 0;
        if (fw == Vector3.zero)
        {
            calibration = Quaternion.identity;
        }
        else
        {
            calibration = (Quaternion.FromToRotation(baseOrientationRotationFix * Vector3.up, fw));
        }
    }
    else
    {
        calibration = Input.gyro.attitude;
    }
}

private void UpdateCameraBaseRotation(bool onlyHorizontal)
{
    if (onlyHorizontal)
    {
        var fw = transform.forward;
        fw.y = 0;
        if (fw == Vector3.zero)
        {
            cameraBase = Quaternion.identity;
        }
        else
        {
            cameraBase = Quaternion.FromToRotation(Vector3.forward, fw);
        }
    }
    else 
    {
        cameraBase = transform.rotation;
    }
}

private static Quaternion ConvertRotation(Quaternion q)
{
    // Negating z and w gives the same rotation as negating x and y. This mirrors the gyro's
    // right-handed attitude into Unity's left-handed axes.
    return new Quaternion(q.x, q.y, -q.z, -q.w);	
}

private Quaternion GetRotFix()
{
    if (Screen.orientation == ScreenOrientation.Portrait)
        return Quaternion.identity;

    if (Screen.orientation == ScreenOrientation.LandscapeLeft || Screen.orientation == ScreenOrientation.Landscape)
        return landscapeLeft;

    if (Screen.orientation == ScreenOrientation.LandscapeRight)
        return landscapeRight;

    if (Screen.orientation == ScreenOrientation.PortraitUpsideDown)
        return upsideDown;
    return Quaternion.identity;
}

private void ResetBaseOrientation()
{
    baseOrientationRotationFix = GetRotFix();
    baseOrientation = baseOrientationRotationFix * baseIdentity;
}

private void RecalculateReferenceRotation()
{
    referanceRotation = Quaternion.Inverse(baseOrientation) * Quaternion.Inverse(calibration);	
}
}
