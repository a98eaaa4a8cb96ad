using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace Torritix.DordeTor.Client.Utilities.CabLib
{
    /// <summary>
    /// Extracts a cabinet (.cab) file: the CFHEADER, CFFOLDER, CFFILE and CFDATA structures of one
    /// cabinet whose folders are stored or MSZIP-compressed.
    /// </summary>
    public class CabExtractor
    {
        private const uint CabinetSignature = 0x4643534D;
        private const ushort PreviousCabinetFlag = 0x0001;
        private const ushort NextCabinetFlag = 0x0002;
        private const ushort ReservePresentFlag = 0x0004;
        private const int CompressionTypeMask = 0x000F;
        private const int NoCompression = 0;
        private const int MsZipCompression = 1;
        private const int UtfNameAttribute = 0x80;

        /// <summary>
        /// MSZIP blocks may refer back to the last 32 KB of the folder's output.
        /// </summary>
        private const int HistorySize = 32768;

        private readonly string _cabFilePath;

        public CabExtractor(string cabFilePath)
        {
            _cabFilePath = cabFilePath;
        }

        /// <summary>
        /// Writes every file of the cabinet under destinationPath with its folder path. Returns
        /// false, writing nothing, for a cabinet it can't read: a damaged or truncated one, one
        /// that spans several cabinets, or one compressed other than by MSZIP.
        /// </summary>
        public bool ExtractCabFilesWithPath(string destinationPath)
        {
            string root = Path.GetFullPath(destinationPath);
            var files = new List<KeyValuePair<string, byte[]>>();
            try
            {
                using (var reader = new BinaryReader(File.OpenRead(_cabFilePath)))
                {
                    if (!ReadCabinet(reader, root, files))
                    {
                        return false;
                    }
                }
            }
            catch (Exception ex) when (ex is EndOfStreamException || ex is InvalidDataException || ex is ArgumentException || ex is OverflowException)
            {
                return false;
            }

            foreach (KeyValuePair<string, byte[]> file in files)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(file.Key));
                File.WriteAllBytes(file.Key, file.Value);
            }

            return true;
        }

        private static bool ReadCabinet(BinaryReader reader, string root, List<KeyValuePair<string, byte[]>> files)
        {
            // CFHEADER
            if (reader.ReadUInt32() != CabinetSignature)
            {
                return false;
            }

            reader.ReadBytes(12); // reserved1, cbCabinet, reserved2
            uint filesOffset = reader.ReadUInt32();
            reader.ReadBytes(6); // reserved3, versionMinor, versionMajor
            ushort folderCount = reader.ReadUInt16();
            ushort fileCount = reader.ReadUInt16();
            ushort flags = reader.ReadUInt16();
            reader.ReadBytes(4); // setID, iCabinet
            if ((flags & (PreviousCabinetFlag | NextCabinetFlag)) != 0)
            {
                return false;
            }

            int folderReserve = 0;
            int dataReserve = 0;
            if ((flags & ReservePresentFlag) != 0)
            {
                ushort headerReserve = reader.ReadUInt16();
                folderReserve = reader.ReadByte();
                dataReserve = reader.ReadByte();
                reader.ReadBytes(headerReserve);
            }

            // CFFOLDER entries: offset of the first CFDATA block, block count, compression type.
            var folders = new List<Tuple<uint, ushort, ushort>>();
            for (int i = 0; i < folderCount; i++)
            {
                folders.Add(Tuple.Create(reader.ReadUInt32(), reader.ReadUInt16(), reader.ReadUInt16()));
                reader.ReadBytes(folderReserve);
            }

            // CFFILE entries: size, offset in the uncompressed folder, folder, name.
            reader.BaseStream.Position = filesOffset;
            var entries = new List<Tuple<uint, uint, ushort, string>>();
            for (int i = 0; i < fileCount; i++)
            {
                uint size = reader.ReadUInt32();
                uint offset = reader.ReadUInt32();
                ushort folder = reader.ReadUInt16();
                reader.ReadBytes(4); // date, time
                ushort attributes = reader.ReadUInt16();
                entries.Add(Tuple.Create(size, offset, folder, ReadName(reader, (attributes & UtfNameAttribute) != 0)));
            }

            if (entries.Any(entry => entry.Item3 >= folderCount))
            {
                return false;
            }

            for (int folder = 0; folder < folderCount; folder++)
            {
                byte[] data = ReadFolder(reader, folders[folder], dataReserve);
                if (data == null)
                {
                    return false;
                }

                foreach (Tuple<uint, uint, ushort, string> entry in entries.Where(entry => entry.Item3 == folder))
                {
                    string target = Path.GetFullPath(Path.Combine(root, Path.Combine(entry.Item4.Split('\\', '/'))));
                    if (!target.StartsWith(root + Path.DirectorySeparatorChar) || (long)entry.Item2 + entry.Item1 > data.Length)
                    {
                        return false;
                    }

                    var content = new byte[entry.Item1];
                    Array.Copy(data, entry.Item2, content, 0, entry.Item1);
                    files.Add(new KeyValuePair<string, byte[]>(target, content));
                }
            }

            return true;
        }

        private static string ReadName(BinaryReader reader, bool isUtf8)
        {
            var name = new List<byte>();
            byte value;
            while ((value = reader.ReadByte()) != 0)
            {
                name.Add(value);
            }

            return (isUtf8 ? Encoding.UTF8 : Encoding.GetEncoding(28591)).GetString(name.ToArray());
        }

        /// <summary>
        /// Reads the CFDATA blocks of a folder and gives its uncompressed bytes, or null for a
        /// compression type other than none or MSZIP.
        /// </summary>
        private static byte[] ReadFolder(BinaryReader reader, Tuple<uint, ushort, ushort> folder, int dataReserve)
        {
            int compression = folder.Item3 & CompressionTypeMask;
            if (compression != NoCompression && compression != MsZipCompression)
            {
                return null;
            }

            reader.BaseStream.Position = folder.Item1;
            var output = new MemoryStream();
            for (int block = 0; block < folder.Item2; block++)
            {
                uint checksum = reader.ReadUInt32();
                byte[] sizes = reader.ReadBytes(4);
                int compressedSize = BitConverter.ToUInt16(sizes, 0);
                int uncompressedSize = BitConverter.ToUInt16(sizes, 2);
                reader.ReadBytes(dataReserve);
                byte[] data = reader.ReadBytes(compressedSize);
                if (data.Length != compressedSize)
                {
                    throw new EndOfStreamException("The cabinet ends inside a data block");
                }

                // A zero checksum means none was computed.
                if (checksum != 0 && checksum != Checksum(sizes, Checksum(data, 0)))
                {
                    throw new InvalidDataException("Data block checksum mismatch");
                }

                byte[] uncompressed = compression == NoCompression ? data : InflateMsZipBlock(data, output, uncompressedSize);
                if (uncompressed.Length != uncompressedSize)
                {
                    throw new InvalidDataException("Data block of the wrong size");
                }

                output.Write(uncompressed, 0, uncompressed.Length);
            }

            return output.ToArray();
        }

        /// <summary>
        /// An MSZIP block is "CK" and deflate data whose history is the previous 32 KB of the
        /// folder's output. That history is put before the block as a stored block that is not
        /// the last one, so that the deflate data can refer back into it.
        /// </summary>
        private static byte[] InflateMsZipBlock(byte[] block, MemoryStream output, int uncompressedSize)
        {
            if (block.Length < 2 || block[0] != 'C' || block[1] != 'K')
            {
                throw new InvalidDataException("MSZIP block without its signature");
            }

            int historyLength = (int)Math.Min(output.Length, HistorySize);
            var input = new MemoryStream();
            input.WriteByte(0); // BFINAL 0, BTYPE 00 (stored)
            input.Write(new[] { (byte)historyLength, (byte)(historyLength >> 8), (byte)~historyLength, (byte)(~historyLength >> 8) }, 0, 4);
            input.Write(output.GetBuffer(), (int)output.Length - historyLength, historyLength);
            input.Write(block, 2, block.Length - 2);
            input.Position = 0;

            var inflated = new byte[historyLength + uncompressedSize];
            int total = 0;
            using (var deflate = new DeflateStream(input, CompressionMode.Decompress))
            {
                int read;
                while (total < inflated.Length && (read = deflate.Read(inflated, total, inflated.Length - total)) > 0)
                {
                    total += read;
                }
            }

            var result = new byte[total - historyLength];
            Array.Copy(inflated, historyLength, result, 0, result.Length);
            return result;
        }

        /// <summary>
        /// The cabinet checksum: the XOR of the data's little-endian 32-bit words, the last partial
        /// word taken high byte first.
        /// </summary>
        private static uint Checksum(byte[] data, uint seed)
        {
            uint checksum = seed;
            int words = data.Length / 4;
            for (int i = 0; i < words; i++)
            {
                checksum ^= BitConverter.ToUInt32(data, i * 4);
            }

            uint rest = 0;
            for (int i = words * 4; i < data.Length; i++)
            {
                rest = (rest << 8) | data[i];
            }

            return checksum ^ rest;
        }
    }
}
