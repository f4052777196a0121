// Stand-in for the Falcon web service: the code-set changes it serves, read from JSON files.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Falcon;
using Falcon.Services;
using Newtonsoft.Json.Linq;

namespace FalconServer
{
    /// <summary>
    /// One change of a code as served: the record's bytes are the full protobuf model of Falcon.
    /// </summary>
    public class ServedUpdate
    {
        public string Code { get; set; }
        public byte[] Value { get; set; }
        public int CodingFileId { get; set; }
        public string ModificationFlag { get; set; }
        public DateTime UpdateEnd { get; set; }
    }

    /// <summary>
    /// Reads every *.json file of a folder on each request, so files added later are served too.
    /// A file is {"codingFileId": 8, "updates": [{"code", "flag" (Added, Changed, Removed),
    /// "updateEnd", "value": the record}]}; "value" may be left out of a removal.
    /// </summary>
    public class CodeSetStore
    {
        private readonly string _folder;

        public CodeSetStore(string folder)
        {
            _folder = folder;
        }

        /// <summary>
        /// Changes of one coding file after fromDate, oldest first, one page of pageSize. A request
        /// for a file the client does not have yet gets the codes' current state only: the newest
        /// change of each code that is not a removal.
        /// </summary>
        public IList<ServedUpdate> GetUpdates(int codingFileId, DateTime fromDate, int pageNumber, int pageSize, bool isCodeFileExisted)
        {
            var updates = ReadUpdates(codingFileId).Where(x => x.UpdateEnd > fromDate);
            if (!isCodeFileExisted)
            {
                updates = updates.GroupBy(x => x.Code)
                    .Select(x => x.OrderByDescending(y => y.UpdateEnd).First())
                    .Where(x => x.ModificationFlag != "Removed");
            }

            return updates.OrderBy(x => x.UpdateEnd).ThenBy(x => x.Code, StringComparer.Ordinal)
                .Skip((pageNumber - 1) * pageSize).Take(pageSize).ToList();
        }

        private IEnumerable<ServedUpdate> ReadUpdates(int codingFileId)
        {
            var result = new List<ServedUpdate>();
            foreach (var path in Directory.GetFiles(_folder, "*.json").OrderBy(x => x, StringComparer.Ordinal))
            {
                var file = JObject.Parse(File.ReadAllText(path));
                if ((int)file["codingFileId"] != codingFileId)
                {
                    continue;
                }

                var entityType = CommonConstants.ENTITY_TYPE_PER_COLLECTION_TYPE_MAPPER[(CodeTypeEnum)codingFileId];
                foreach (JObject update in (JArray)file["updates"])
                {
                    var value = (JObject)update["value"] ?? new JObject();
                    value["Code"] = (string)update["code"];
                    result.Add(new ServedUpdate
                    {
                        Code = (string)update["code"],
                        CodingFileId = codingFileId,
                        ModificationFlag = (string)update["flag"],
                        UpdateEnd = DateTime.Parse((string)update["updateEnd"], CultureInfo.InvariantCulture, DateTimeStyles.None),
                        Value = Serialize(entityType, value.ToObject(entityType))
                    });
                }
            }

            return result;
        }

        private byte[] Serialize(Type entityType, object entity)
        {
            object service;
            lock (_services)
            {
                if (!_services.TryGetValue(entityType, out service))
                {
                    service = Activator.CreateInstance(typeof(ProtobufService<>).MakeGenericType(entityType));
                    _services[entityType] = service;
                }
            }

            return (byte[])service.GetType().GetMethod("Serialize").Invoke(service, new[] { entity });
        }

        private readonly Dictionary<Type, object> _services = new Dictionary<Type, object>();
    }
}
