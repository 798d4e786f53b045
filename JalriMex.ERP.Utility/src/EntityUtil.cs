/*
 * Copies values between objects of different types by matching public property names, making a
 * fresh D for each source object. The list overload maps each element in order through the
 * single-object Mapper.
 */
using System;
using System.Collections.Generic;

namespace JalriMex.ERP.Utility
{
    public class EntityUtil
    {

        /// <summary>
        /// Reads properties from the runtime type of s, so properties declared only on a derived
        /// type are copied too. Values are assigned without conversion, so a name match with an
        /// incompatible type, or a read-only destination property, makes SetValue throw and the
        /// exception is rethrown. Source properties with no same-named destination are skipped, and
        /// D needs a public parameterless constructor.
        /// </summary>
        public static D Mapper<D, S>(S s)
        {
            D d = Activator.CreateInstance<D>();
            try
            {
                var Types = s.GetType();//获得类型 
                var Typed = typeof(D);
                foreach (var sp in Types.GetProperties())//获得类型的属性字段 
                {
                    foreach (var dp in Typed.GetProperties())
                    {
                        if (dp.Name == sp.Name)
                        {
                            if (Typed == typeof(Int32))
                            {
                                dp.SetValue(d, sp.GetValue(s, null), null);
                                break;
                            }

                            dp.SetValue(d, sp.GetValue(s, null), null);
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return d;
        }

        public static List<D> Mapper<D, S>(List<S> s)
        {
            // Output order matches input order, and an empty list gives an empty list.
            List<D> list = new List<D>();
            foreach (var item in s)
            {
                list.Add(Mapper<D, S>(item));
            }
            return list;
        }
    }
}
