// Stand-in for the host's firmware library (namespace Firmware) and for a PX4 board in its
// bootloader: the board sits at the port that PX4_BOARD_PORT names and keeps the last image
// uploaded to it for the life of the process.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace Firmware
{
    public class PX4_Firmware
    {
        public int board_id;
        public int board_revision;
        public byte[] image;

        /// <summary>
        /// Reads a .px4 file: JSON whose image is base64 of zlib-compressed bytes. Throws for a
        /// file that is not one.
        /// </summary>
        public static PX4_Firmware ProcessFirmware(string path)
        {
            var json = JObject.Parse(File.ReadAllText(path));
            var zlib = Convert.FromBase64String((string)json["image"]);
            // The two bytes of the zlib header come before the deflate data.
            using (var inflate = new DeflateStream(new MemoryStream(zlib, 2, zlib.Length - 2), CompressionMode.Decompress))
            using (var image = new MemoryStream())
            {
                inflate.CopyTo(image);
                return new PX4_Firmware { board_id = (int)json["board_id"], board_revision = (int)json["board_revision"], image = image.ToArray() };
            }
        }
    }

    public class SerialPortDevice
    {
        public string Description;
        public string DeviceId;
        public string Port;

        public bool ProvidesPort(string port)
        {
            return port == Port;
        }
    }

    public static class SerialPortDevices
    {
        /// <summary>
        /// The present USB serial devices: the stand-in board, where PX4_BOARD_PORT names its port.
        /// </summary>
        public static List<SerialPortDevice> GetPresent()
        {
            var devices = new List<SerialPortDevice>();
            var port = Environment.GetEnvironmentVariable("PX4_BOARD_PORT");
            if (!string.IsNullOrEmpty(port))
            {
                devices.Add(new SerialPortDevice { Description = "PX4 FMU v5.x", DeviceId = @"USB\VID_26AC&PID_0032", Port = port });
            }
            return devices;
        }
    }

    public class PX4_Uploader : IDisposable
    {
        static byte[] flash;
        readonly string port;

        public event Action<double> ProgressEvent;

        public PX4_Uploader(string port, int baudrate)
        {
            this.port = port;
        }

        /// <summary>
        /// The stand-in board is always in its bootloader.
        /// </summary>
        public void RebootDFU()
        {
        }

        public void IdentifyBootloader()
        {
            if (port != Environment.GetEnvironmentVariable("PX4_BOARD_PORT"))
            {
                throw new IOException("No bootloader answers at " + port);
            }
        }

        /// <summary>
        /// Throws when the board already holds the image.
        /// </summary>
        public void CurrentChecksum(PX4_Firmware fw)
        {
            if (flash != null && flash.SequenceEqual(fw.image))
            {
                throw new InvalidOperationException("The board already holds this image.");
            }
        }

        /// <summary>
        /// Writes the image block by block, raising ProgressEvent with 0..100 as it goes.
        /// </summary>
        public void UploadFirmware(PX4_Firmware fw)
        {
            var written = new byte[fw.image.Length];
            int block = Math.Max(1, written.Length / 50);
            ProgressEvent?.Invoke(0);
            for (int done = 0; done < written.Length; done += block)
            {
                Array.Copy(fw.image, done, written, done, Math.Min(block, written.Length - done));
                ProgressEvent?.Invoke(100.0 * Math.Min(done + block, written.Length) / written.Length);
                Thread.Sleep(20);
            }
            flash = written;
        }

        public void ClosePort()
        {
        }

        public void Dispose()
        {
        }
    }
}
