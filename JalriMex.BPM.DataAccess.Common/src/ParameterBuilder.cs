/*
 * Turns dictionary entries into Input parameters named "@" followed by the key, for use with
 * DatabaseService.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace JalriMex.BPM.DataAccess.Common
{
    public static class ParameterBuilder
    {
        public static IList<ParameterBase> BuildParameter(IDictionary parameters)
        {
            if (parameters == null)
            {
                // A null dictionary yields null rather than an empty list; DatabaseService handles
                // both the same way.
                return null;
            }

            var list = new List<ParameterBase>();
            foreach (DictionaryEntry d in parameters)
            {
                // A key "id" with value 5 becomes "@id" = 5; the key's ToString supplies the name.
                list.Add(new DefaultParameter() { Name = string.Format("@{0}", d.Key), Value = d.Value, Direction = Direction.Input });
            }

            return list;
        }

        public static IList<ParameterBase> BuildParameter(IDictionary<string, object> parameters)
        {
            if (parameters == null)
            {
                return null;
            }

            // Returns an array, so the list is fixed-size and Add throws.
            return parameters.Select(p => new DefaultParameter() { Name = string.Format("@{0}", p.Key), Value = p.Value, Direction = Direction.Input }).ToArray();
        }
    }
}
