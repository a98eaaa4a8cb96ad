/*
 * Parses one SMBIOS structure from a BinaryReader. A structure is a formatted area whose first
 * four bytes are the type, the length and a 16-bit handle, followed by null-terminated strings
 * closed by an extra null. The constructor expects the caller to have consumed the structure's
 * first byte. It reads the formatted area into a fixed buffer, then reads the strings and leaves
 * the stream just after them, where the next structure begins. Strings are fetched by the
 * one-based index that formatted-area fields hold.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Text;

namespace Torritix.DordeTor.Client.Utilities
{
    public class SmBiosStructure
    {
        #region Private Fields

        private readonly List<string> _strings;

        /// <summary>
        /// The 0xFF bytes hold any Length a byte can express, and bytes beyond Length stay zero.
        /// </summary>
        private readonly byte[] _header = new byte[0xFF];
        #endregion Private Fields

        #region Public Properties
        public virtual byte Type { get; }
        public virtual byte Length { get; }
        public virtual ushort Handle { get; }
        public virtual byte[] Header { get { return _header; } }
        #endregion Public Properties

        #region Constructors

        public SmBiosStructure(BinaryReader reader)
        {
            // Steps back over the byte the caller already read, so the header read starts at the
            // type byte.
            reader.BaseStream.Seek(-1, SeekOrigin.Current);
            int bytesRead = reader.BaseStream.Read(_header, 0, 0x04);
            if (bytesRead < 0x04)
            {
                throw new System.Exception("SmBiosStructure: SMBIOS data is truncated");
            }
            Type = _header[0x00];
            Length = _header[0x01];
            Handle = System.BitConverter.ToUInt16(_header, 0x02);
            // The remaining Length - 4 bytes must all arrive; for Length 0x11 that is 13 bytes,
            // placed at offsets 4 to 16. A Length below 4 gives a negative count, which the stream
            // rejects with an exception.
            if (bytesRead + reader.BaseStream.Read(_header, 0x04, Length - 0x04) != Length)
            {
                throw new System.Exception("SmBiosStructure: SMBIOS data is truncated");
            }
            int stringsLength;
            _strings = StringsFromStream(reader, 0x00, out stringsLength, false);
        }

        [ExcludeFromCodeCoverage]
        protected SmBiosStructure() { }
        #endregion Constructors

        #region Private Methods
        [ExcludeFromCodeCoverage]
        private static List<string> StringsFromStream(BinaryReader reader, int lengthOffset, out int stringsLength, bool rewindAtReturn = true)
        {
            long startPosition = reader.BaseStream.Position;
            var strings = new List<string>();
            stringsLength = 0x00;

            if (lengthOffset < 0x00)
            {
                throw new System.ArgumentException("Invalid value for lengthOffset");
            }

            try
            {
                if (reader.BaseStream.CanSeek)
                {
                    reader.BaseStream.Seek(lengthOffset, SeekOrigin.Current);
                }
                else
                {
                    reader.ReadBytes(lengthOffset);
                }
                StringBuilder sb = new StringBuilder();
                bool encounteredNull = false;
                byte currentChar;
                // Each nonzero byte becomes one character, and the loop stops at the second of two
                // consecutive zero bytes. For A B 0 0, the first zero stores "AB" and the second
                // ends the loop, while a string set of just 0 0 yields an empty list.
                while ((0x00 != (currentChar = reader.ReadByte())) || (false == encounteredNull))
                {
                    if (0x00 == currentChar)
                    {
                        encounteredNull = true;
                        if (0x00 < sb.Length)
                        {
                            strings.Add(sb.ToString());
                        }
                        sb.Clear();
                    }
                    else
                    {
                        encounteredNull = false;
                        sb.Append(System.Convert.ToChar(currentChar));
                    }
                }
                // Counts bytes after the skipped offset, including both zeros, which gives 4 for A
                // B 0 0. If the stream ends first, this stays 0 and the strings gathered so far
                // are returned.
                stringsLength = (int)(reader.BaseStream.Position - (startPosition + lengthOffset));
            }
            catch (System.IO.EndOfStreamException) { /* nothing to do, just exit loop, will return gathered result */ }
            finally
            {
                if (rewindAtReturn)
                {
                    reader.BaseStream.Position = startPosition;
                }
            }
            return strings;
        }
        #endregion Private Methods

        #region Public Methods

        public string GetStringByIndex(int index)
        {
            if (index <= 0x00 && index > _strings.Count)
            {
                return null;
            }
            // Index 1 is the first string. ElementAtOrDefault gives null for 0, negative or
            // past-the-end indexes, which covers a field that refers to no string.
            return _strings.ElementAtOrDefault(index - 1);
        }
        #endregion Public Methods
    }
}
