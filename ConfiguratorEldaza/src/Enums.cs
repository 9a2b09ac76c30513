/*
 * Declares two enumerations: three controller variants and three connection kinds.
 */
namespace ConfiguratorEldaza
{
    public enum typecontroller { tcrMod, tcrMod1, tcrMod2 };
    public enum typeconnect { tcCOM, tcETH, tcUSB };
}
