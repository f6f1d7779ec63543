/*
 * Enumerations for tree node image indices 0 to 6 and for the asset ID choice, where VRMTRACKID is
 * implicitly 1.
 */
using System.Security.Principal;



namespace WelreVex
{
    enum TreeNodeImageIndex
    {
        tniiRoot        = 0,
        tniiRecorder    = 1,
        tniiCamera      = 2,
        tniiUnrecordedCamera = 3,
        tniiPanel       = 4,
        tniiRelay       = 5,
        tniiAlarm       = 6
    };
    public enum AssetIdOption
    {
        INCREMENTAL = 0, VRMTRACKID
    };


}
