using System;
using System.Globalization;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The start: builds the farm scene, then reads commands until quit or the end of input and
    /// writes PlayerPrefs on the way out.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            var farm = new FarmScene();
            Console.WriteLine(farm.Start());
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                try
                {
                    Console.WriteLine(farm.Command(line));
                }
                catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is System.Collections.Generic.KeyNotFoundException)
                {
                    Console.WriteLine("not understood: " + line);
                }
            }
            PlayerPrefs.Save();
        }
    }
}
