// Stand-in for Plugin.MaterialDesignControls' picker look: only the lined look the app uses.
namespace Plugin.MaterialDesignControls
{
    public enum MaterialDoublePickerType
    {
        Lined
    }
}
