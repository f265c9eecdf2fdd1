/*
 * Megabyte unit with Divisor 2^-20, so 1048576 bytes formats as 1 with the megabyte short name.
 */
namespace JalraNo.DiskMgt.Common.Helper
{
    public class Megabyte : Byte
    {
        public Megabyte()
        {
            Divisor = 0.00000095367431640625;
            LongName = Properties.Resources.MegabyteLong;
            ShortName = Properties.Resources.MegabyteShort;
        }
    }
}
