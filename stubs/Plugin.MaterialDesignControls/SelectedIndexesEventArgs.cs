// Stand-in for Plugin.MaterialDesignControls' selection event data: the app's handler reads
// nothing from it and reads both choices from its bindings instead.
using System;

namespace Plugin.MaterialDesignControls
{
    public class SelectedIndexesEventArgs : EventArgs
    {
    }
}
