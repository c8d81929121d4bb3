/*
 * Reshapes JSON data to the structure of a template. Each template property picks which source
 * value is copied, recursing through nested objects and arrays. A top-level JArray source yields
 * an empty JObject.
 */
using System;
using Newtonsoft.Json;
using System.Dynamic;
using System.Linq;
using Newtonsoft.Json.Linq;
using TalsaTix.Tool.Abstractions.DynamicTemplate;

namespace TalsaTix.Tool.Core.DynamicTemplate
{
    public partial class TemplateService : ITemplateService
    {
        public dynamic GetDynamicWithUpdatedValues(dynamic source, dynamic replaceWith)
        {
            if (source is JArray)
            {
                return new JObject();
            }
            else
            {
                return UpdateDataWithTemplate(source, replaceWith);
            }
        }

        /// <summary>
        /// Updates the json from the replacement json.
        /// </summary>
        private dynamic UpdateDataWithTemplate(dynamic originalData, dynamic replacementData)
        {
            // A scalar template returns the original token unchanged, which ends recursion for
            // array items whose template element is a primitive.
            if (replacementData is JValue)
            {
                return originalData;
            }
            JObject result = new JObject();
            foreach (var prop in replacementData)
            {
                JToken originalValue = originalData[prop.Name];
                if (HasDirectValue(prop))
                {
                    // A missing scalar makes the whole object null; for example, template {"a":1}
                    // against source {} returns null.
                    if (originalValue == null) return null;
                    result[prop.Name] = originalData[prop.Name];
                }
                else if (prop.Value is JArray)
                {
                    // Every source array item is reshaped using the template array's first element
                    // as its template. A missing source array becomes an empty array.
                    result.Add(new JProperty(prop.Name, new JArray(
                                    (originalValue ?? new JArray()).Select(item => UpdateDataWithTemplate(item, prop.Value.First)))));
                }
                else
                {
                    result.Add(prop.Name, UpdateDataWithTemplate(originalValue, prop.Value));
                }
            }

            return result;
        }

        /// <summary>
        /// Only float, boolean, integer and string template values count as direct; every other
        /// type goes to the array or recursive branch.
        /// </summary>
        private bool HasDirectValue(dynamic obj)
        {
            JProperty p = obj as JProperty;
            if (p == null) return false;
            JTokenType type = p.Value.Type;

            return (type == JTokenType.Float || type == JTokenType.Boolean
                || type == JTokenType.Integer || type == JTokenType.String);
        }
    }
}
