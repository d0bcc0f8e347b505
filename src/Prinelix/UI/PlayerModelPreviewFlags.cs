/*
 * Bit flags, so Female | Connected gives 6, while None is 0.
 */
using System;

namespace Prinelix.UI {

    [Flags]
    public enum PlayerModelPreviewFlags { None = 0, Male = 1, Female = 2, Connected = 4, Disconnected = 8 }

}
