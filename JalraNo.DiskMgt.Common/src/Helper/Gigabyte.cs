/*
 * Gigabyte unit with Divisor 2^-30; ByteFormatter multiplies by it, so 1073741824 bytes becomes 1.
 */
namespace JalraNo.DiskMgt.Common.Helper
{
    public class Gigabyte : Byte
    {
        public Gigabyte()
        {
            Divisor = 0.0000000009313225746154785;
            LongName = Properties.Resources.GigabyteLong;
            ShortName = Properties.Resources.GigabyteShort;
        }
    }
}
