/*
 * Terabyte unit with Divisor 2^-40; its values are the only ones ByteFormatter rounds to two
 * decimals.
 */
namespace JalraNo.DiskMgt.Common.Helper
{
    public class Terabyte : Byte
    {
        public Terabyte()
        {
            Divisor = 0.0000000000009094947017729282;
            LongName = Properties.Resources.TerabyteLong;
            ShortName = Properties.Resources.TerabyteShort;
        }
    }
}
