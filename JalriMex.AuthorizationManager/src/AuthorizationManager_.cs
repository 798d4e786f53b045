/*
 * Forwards OA server deletes, OA server updates and OA department and user imports to stored
 * procedures through DatabaseService.ExecuteNonQuery, with one call per method. Each method builds
 * its own list of input parameters and returns true once that call returns without throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using JalriMex.AuthorizationObject;
using JalriMex.BPM.DataAccess.Common;
namespace JalriMex.AuthorizationManager
{
    public partial class AuthorizationManager : IAuthorizationManager
    {
        public bool DeleteOAServer(string ids)
        {
            //调用存储过程
            IList<ParameterBase> sParameters = new ParameterBase[] 
            {
               new DefaultParameter() { Name = "@DeleteIDs", Value = ids, Direction = Direction.Input}
            };
            int col = DatabaseService.ExecuteNonQuery("[P1OAServerDelete]", sParameters);
            return true;
        }
        public bool UpdateOAServer(IEnumerable<OAServer> oaServer)
        {
            // The whole collection is serialized into one XML string, so a single procedure call
            // carries every server.
            string sXML = Utility.Serializer(oaServer);
            //调用存储过程
            IList<ParameterBase> sParameters = new List<ParameterBase>
            {
                new DefaultParameter() { Name = "@xml", Value = sXML, Direction = Direction.Input}
            };
            DatabaseService.ExecuteNonQuery("[P1OAServerUpdate]", sParameters);
            return true;
        }

        public bool ImPortOADepartmensAndUsers(string oaServer, string deps, string users)
        {
            //调用存储过程
            IList<ParameterBase> sParameters = new List<ParameterBase>
            {
                new DefaultParameter(){Name = "@OAServerID", Value = oaServer,Direction = Direction.Input },
                new DefaultParameter() { Name = "@OADeptXml", Value = deps, Direction = Direction.Input},
                new DefaultParameter(){Name = "@OAUserXml",Value = users,Direction = Direction.Input}
            };
            DatabaseService.ExecuteNonQuery("P9OADeptUserUpdate", sParameters);
            return true;
        }
    }
}
