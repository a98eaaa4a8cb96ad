/*
 * Reads the raw SMBIOS table from the root\WMI namespace on the local machine when constructed,
 * splits it into SmBiosStructure instances, and answers a service-tag query from the base board
 * structure. The walk goes structure by structure until the end-of-table type or the end of the
 * data, and a structure that fails to parse is logged and skipped. WMI and argument errors met
 * while loading are rethrown wrapped with a message. The service tag is the second part of the
 * base board serial number after splitting it on a fixed delimiter set.
 */
using Torritix.DordeTor.Client.Logger;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Management;

namespace Torritix.DordeTor.Client.Utilities
{
    [SuppressMessage("Globalization", "CA1303:Do not pass literals as localized parameters", Justification = "Does not match with values from WMI")]
    [SuppressMessage("Design", "CA1062:Validate arguments of public methods", Justification = "All variables are being initialized before the use of StringReader.")]
    public class WmiSmBios : IWmiSmBios
    {
        private readonly List<SmBiosStructure> _structures;

        private readonly byte[] _rawSmBiosTableData;

        /// <summary>
        /// Loopback address, so the WMI scope is the local machine.
        /// </summary>
        private const string HostName = "127.0.0.1";

        /// <summary>
        /// Splitting "A/B.C" on these gives A, B and C, and GetSystemServiceTag returns B.
        /// </summary>
        private readonly char[] _serialNumberDelimiters = new[] { '/', '.', '!', '$', '@' };

        private readonly ILogger _log = LogManager.GetLogger(typeof(WmiSmBios));

        /// <summary>
        /// Type codes from the SMBIOS specification; this class uses only
        /// BaseBoardInformationStructure and EndOfTableStructure.
        /// </summary>
        public enum SupportedStructureTypes : byte
        {
            BiosInformationStructure = 0x00,
            SystemInformationStructure = 0x01,
            BaseBoardInformationStructure = 0x02,
            ChassisTypeStructure = 0x03,
            ProcessorInformationStructure = 0x04,
            OemStringStructure = 0x0B,
            MemoryDeviceStructure = 0x11,
            MemoryArrayMappedAddress = 0x13,
            BatteryInfoStructure = 0x16,
            MemoryChannel = 0x25,
            RevisionsAndIdsStructure = 0xD0,
            InactiveStructure = 0x7E,
            EndOfTableStructure = 0x7F,
        }
    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="WmiSmBios"/> class.
    /// </summary>
    [ExcludeFromCodeCoverage]
        public WmiSmBios()
        {
           
                try
                {
                    ManagementScope ms = new ManagementScope(@"\\" + HostName + @"\root\WMI");
                    ms.Connect();
                    ObjectQuery oq = new ObjectQuery("SELECT * FROM MSSmBios_RawSMBiosTables");

                    using ManagementObjectSearcher mos = new ManagementObjectSearcher(ms, oq);                   
                    using ManagementObjectCollection tables = mos.Get();

                // When several rows carry SMBiosData, the last one is kept. When none do, the
                // field stays null, and the MemoryStream constructor's ArgumentNullException is
                // caught below as an ArgumentException and rewrapped.
                foreach (ManagementBaseObject mbo in tables)
                {                  
                    if (mbo["SMBiosData"] != null)
                    {
                        _rawSmBiosTableData = (byte[])mbo["SMBiosData"];
                    }                                            
                }

                using (var stream = new MemoryStream(_rawSmBiosTableData))
                {
                    using (var reader = new BinaryReader(stream))
                    {
                        _structures = new List<SmBiosStructure>();
                        // The loop stops on the end-of-table type or at the end of the table data.
                        while (reader.BaseStream.Position < reader.BaseStream.Length)
                        {
                            SmBiosStructure structure = null;

                            // This byte is read only to advance the stream; the SmBiosStructure
                            // constructor seeks back over it and reads the structure from its
                            // first byte.
                            reader.ReadByte();

                            try
                            {
                                // The constructor leaves the stream after this structure's
                                // strings, which is where the next iteration starts.
                                structure = new SmBiosStructure(reader);

                                _structures.Add(structure);

                                if (structure.Type == (byte)SupportedStructureTypes.EndOfTableStructure)
                                {
                                    break;
                                }
                            }
                            catch (Exception ex)
                            {
                                // The failing structure is dropped and reading resumes from
                                // wherever the stream stopped. Because this catch takes every
                                // exception, the ArgumentException handler below only sees errors
                                // raised outside this inner try.
                                _log.Error("Error in parsing: " + ex.Message);
                            }
                        }
                    }
                }
            }
                catch (ManagementException exception)
                {
                    throw new ManagementException("Error getting table from WMI.", exception);
                }
                catch (ArgumentException exception)
                {
                    throw new ArgumentException("Error parsing structures from table.", exception);
                }
            
            
            
        }
        #endregion Constructor
        #region Public Methods

     /// <summary>
     /// Returns null when the serial splits into fewer than two parts or is too short. The
     /// exception is let through when no base board structure was parsed.
     /// </summary>
     public string GetSystemServiceTag()
        {
            var serialNumberParts = GetSerialNumberParts();
            return serialNumberParts?.ElementAtOrDefault(1);
        }

    
        #endregion

        #region Private Methods

        [ExcludeFromCodeCoverage]
        private List<SmBiosStructure> GetStructsByType(SupportedStructureTypes type)
        {
            // Filters by type code and throws when nothing matches, so callers never get an empty
            // list.
            var selectedStructs = new List<SmBiosStructure>();
            foreach (var structure in _structures)
            {
                if (structure.Type == (byte)type)
                {
                    selectedStructs.Add(structure);
                }
            }

            if (!selectedStructs.Any())
            {
                throw new Exception($"No tables found for type: {type}");
            }
            return selectedStructs;
        }

        [ExcludeFromCodeCoverage]
        private static string GetValueByOffset(SmBiosStructure structure, byte offset, uint length)
        {
            // Only one-byte fields are handled: the byte at offset is a string index resolved
            // through the structure's strings. An offset past the structure's Length reads a zero
            // from the unused buffer and yields null.
            if (length == 1)
            {
                var stringIndex = structure.Header[offset];
                return structure.GetStringByIndex(stringIndex);
            }
            throw new Exception("Length not of byte, fetching string failed");
        }

        private List<string> GetSerialNumberParts()
        {
            // Offset 7 of the base board structure holds the serial number's string index in the
            // SMBIOS layout. FirstOrDefault cannot return null here because GetStructsByType
            // throws on no match.
            var serialNumber = GetValueByOffset(GetStructsByType(SupportedStructureTypes.BaseBoardInformationStructure).FirstOrDefault(), 7, 1);
            // A serial that is null, empty, or one or two characters long gives an empty list.
            if (string.IsNullOrEmpty(serialNumber) || serialNumber.Length <= 2)
                return new List<string>();
            // A serial with no delimiter yields a single part, so the service tag is null.
            var splitNumber = serialNumber.Split(_serialNumberDelimiters);
            return splitNumber?.ToList();
        }

        #endregion
    }
}
