// Logic file of the stand-in device description (DeviceDescription item of
// PTKGenericOfflineUI.PTKGenericOfflineUI.xml): compiled at run time by the dependency manager (006).
namespace DDXML_V4._2
{
    public class ZXA2311_V21
    {
        public bool IsZeroFallback(int mode) { return mode == 1; }

        public int ZeroFallbackDelay(int mode, out int delay) { delay = 0; return 0; }
    }
}
