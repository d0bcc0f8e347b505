namespace Prinelix.UI {

    /// <summary>
    /// Declared in rising order, so Immediate (2) compares greater than Low (0).
    /// </summary>
    public enum NotificationPriority { Low, Normal, Immediate }

}
