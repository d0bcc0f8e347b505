/*
 * Two button set choices; ApplyReset is zero and therefore the default.
 */
namespace Prinelix.UI {
    public enum OptionsPanelButtons { ApplyReset, DefaultApplyReset }

}
