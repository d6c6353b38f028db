using System;

namespace elbeRo.Social {
  /// <summary>
  /// Game services settings.
  /// </summary>
  [Serializable]
  public class GameServicesSettings : SocialSettings {
    /// <summary>
    /// Defines placement for toast notification.
    /// </summary>
    [Serializable]
    public enum ToastPlacement {
      /// <summary>
      /// Top.
      /// </summary>
      Top,
      /// <summary>
      /// Bottom.
      /// </summary>
      Bottom,
      /// <summary>
      /// Center.
      /// </summary>
      Center,
    }

    /// <summary>
    /// Controls placement of the toast.
    /// </summary>
    public ToastPlacement toastPlacement = ToastPlacement.Top;

    /// <summary>
    /// Determines offset of the toast.
    /// </summary>
    public int toastOffset = 50;
  }
}
