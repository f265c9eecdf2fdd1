/*
 * Kilobyte unit whose Divisor is 2^-10 (1/1024), so 1536 bytes formats as 1.5.
 */
namespace JalraNo.DiskMgt.Common.Helper
{
    public class Kilobyte : Byte
    {
        public Kilobyte()
        {
            Divisor = 0.0009765625;
            LongName = Properties.Resources.KilobyteLong;
            ShortName = Properties.Resources.KilobyteShort;
        }
    }
}
