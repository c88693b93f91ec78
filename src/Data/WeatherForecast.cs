/*
 * Holds one forecast day; Fahrenheit is derived by dividing Celsius by 0.5556, truncating, then
 * adding 32.
 */
namespace LanvaNix.Data
{
    public class WeatherForecast
    {
        public DateTime Date { get; set; }

        public int TemperatureC { get; set; }

        public int TemperatureF => 32 + (int)(TemperatureC / 0.5556);

        public string? Summary { get; set; }
    }
}
