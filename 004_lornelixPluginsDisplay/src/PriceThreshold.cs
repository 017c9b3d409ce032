namespace lornelix.Plugins.Display
{
    using System.Drawing;

    /// <summary>
    /// A price drawn as a horizontal line on charts with a price axis. Charts keep their display
    /// status by ID.
    /// </summary>
    public class PriceThreshold : ISetting
    {
        public string ID { get; set; }
        public string Name { get; set; }
        public decimal Value { get; set; }
        public Color Colour { get; set; }

        public string GetID()
        {
            return ID;
        }
    }
}
