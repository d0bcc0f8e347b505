namespace Prinelix.UI {

    /// <summary>
    /// Declared in rising order, so Immediate (3) compares greater than Low (1); None is no priority.
    /// </summary>
    public enum NotificationPriority { None, Low, Normal, Immediate }

}
