/*
 * Declares the enums and interfaces for Play Games video capture. A caller can test support with
 * IsCaptureSupported or IsCaptureAvailable, the light checks that prompt nothing, then read
 * capabilities or full state through callbacks that pair a ResponseStatus with the result, and
 * call ShowCaptureOverlay so the user can record. What the user does in the overlay comes back as
 * VideoCaptureOverlayState values to a CaptureOverlayStateListener registered on the client. The
 * quality, mode and overlay enums all use -1 for Unknown.
 */
using System;

namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Defines the current video quality level.
    /// </summary>
    public enum VideoQualityLevel
    {
        /// <summary>
        /// Unknown is -1, so real levels start at 0 and rise with quality, and they can be compared
        /// by number; for example, HD (1) &lt; FullHD (3). Note that default(VideoQualityLevel) is
        /// 0, which is SD rather than Unknown, so an unset field reads as SD.
        /// </summary>
        Unknown = -1,
        SD = 0,
        HD = 1,
        XHD = 2,
        FullHD = 3
    };

    /// <summary>
    /// Defines the current state of capturing.
    /// Note that the state may not reflect permission issues, which require the user to
    /// reauthorize with Google Play games to be able to capture. Generally speaking, the
    /// UI will handle all permission issues.
    /// </summary>
    public enum VideoCaptureMode
    {
        /// <summary>
        /// As with quality, Unknown is -1 and default(VideoCaptureMode) is File (0), so an
        /// uninitialized mode field means file capture.
        /// </summary>
        Unknown = -1,
        File = 0,
        Stream = 1
    };

    /// <summary>
    /// When the overlay is being shown and the user interacts with it, your app will receive
    /// information about what happened. This is the data type of this information.
    /// </summary>
    public enum VideoCaptureOverlayState
    {
        /// <summary>
        /// No member has the value 0, so default(VideoCaptureOverlayState) is an unnamed value that
        /// matches none of these cases; a switch over this enum needs a default branch to cover it,
        /// and Enum.IsDefined returns false for it.
        /// </summary>
        Unknown = -1,
        /// <summary>
        /// Shown through Dismissed take the values 1 to 4 with no gaps; a handler keyed on these
        /// must cover Unknown (-1) separately.
        /// </summary>
        Shown = 1,
        Started = 2,
        Stopped = 3,
        Dismissed = 4
    }
}

namespace GooglePlayGames.BasicApi.Video
{
    /// <summary>
    /// Listener for the state of the capture overlay.
    /// </summary>
    public interface CaptureOverlayStateListener
    {

        /// <summary>
        /// When the overlay is being shown and the user interacts with it, your app will receive
        /// information about what happened. Normally you don't have to use this, but it can be
        /// used to determine whether or not to show the overlay. For most games, you will want
        /// to use this if you need to switch to a screen that shows controls for sharing captures
        /// or for starting to capture normally.
        /// </summary>
        /// <param name="overlayState">The state of the overlay. One of the VideoCaptureOverlayState
        /// enum values.</param>
        void OnCaptureOverlayStateChanged(VideoCaptureOverlayState overlayState);
    }

    /// <summary>
    /// Defines a client that allows the user to take videos.
    /// </summary>
    public interface IVideoClient
    {
        /// <summary>
        /// Retrieves the video features available on this device. For example, file saving or
        /// streaming.
        /// </summary>
        /// <param name="callback">Function called, accepting a response status and the
        /// VideoCapabilities object.</param>
        void GetCaptureCapabilities(Action<ResponseStatus, VideoCapabilities> callback);

        /// <summary>
        /// Shows an overlay with the capture options. This will prompt the user with the
        /// necessary permission flows. If the user does not grant permission, then the overlay
        /// will not be shown. Applications can test if capture is available before calling this
        /// method via calling isCaptureAvailable() method.
        /// </summary>
        void ShowCaptureOverlay();

        /// <summary>
        /// Requests capture state information. If there is a permission problem, this is when
        /// to detect it (the overlay will detect and fix the problem as a result of the user
        /// interaction).
        /// </summary>
        /// <param name="callback">Function called, accepting a response status and the
        /// VideoCaptureState object.</param>
        void GetCaptureState(Action<ResponseStatus, VideoCaptureState> callback);

        /// <summary>
        /// Requests stated information about capturing. This is a lightweight method that will
        /// not prompt the user if the application has misconfigured its permissions or
        /// authorization.
        /// </summary>
        /// <param name="captureMode">The capture mode to test for availability.</param>
        /// <param name="callback">Function called, accepting a response status and a boolean
        /// whether the capture mode is available.</param>
        void IsCaptureAvailable(VideoCaptureMode captureMode,
                                Action<ResponseStatus, Boolean> callback);

        /// <summary>
        /// Tests if capturing is available. Note that this is a lightweight method and
        /// will not check for fixing errors. Use GetCaptureState() for full diagnostics.
        /// </summary>
        /// <returns><c>true</c> if this instance is capture supported; otherwise,
        /// <c>false</c>.
        /// </returns>
        Boolean IsCaptureSupported();

        /// <summary>
        /// Registers a listener for changes in the capture overlay state,
        /// such as when the user is done recording a video.
        /// </summary>
        /// <param name="listener">Listener.</param>
        void RegisterCaptureOverlayStateChangedListener(CaptureOverlayStateListener listener);

        /// <summary>
        /// Unregisters the capture callback from further notifications.
        /// </summary>
        void UnregisterCaptureOverlayStateChangedListener();
    }
}
