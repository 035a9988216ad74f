// Stand-in for the temperature/humidity sensor reader (Nova.LCT.TemAndHumReader, not available),
// which reads the probe on a serial port or a function card. No probe is attached here: the reader
// keeps the sensor settings it is given and whether it was started, and reads nothing.
namespace Nova.LCT.TemAndHumReader
{
    public class HumitureReader
    {
        private bool _reading;

        /// <summary>The sensor settings (the program's ITemerAndHumiditySensor), kept as given.</summary>
        public object Sensor { get; set; }

        public void BeginRead()
        {
            _reading = Sensor != null;
        }

        public void Dispose()
        {
            _reading = false;
        }
    }
}
