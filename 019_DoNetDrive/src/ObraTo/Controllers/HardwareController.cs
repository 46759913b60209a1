/*
 * Exposes HTTP POST endpoints that drive a device through a new SearchTest instance per request,
 * picked by serial number. Most actions call connect_device with the trimmed serial and run one
 * device operation only when it returns 1. The reply is a hand-built JSON string whose status is
 * set before that operation runs, so it reads success regardless of what the operation does. The
 * photo download actions first resolve a Domain from MachineDetails and then look up users with
 * it. The time-group actions skip the connect check and return whatever SearchTest produces.
 */
using System;
using DoNetDrive.Protocol.Fingerprint.Test;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json.Linq;

namespace ObraTo.Controllers
{
    /// <summary>
    /// Each action is reachable at two paths: [action] expands to the method name, and the second
    /// route gives an api/Hardware/... path. No state is kept between requests.
    /// </summary>
    public class HardwareController : Controller
    {
        /// <summary>
        /// Returns the default view for this action with no model.
        /// </summary>
        public IActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' literal in concatenated
        /// SQL, e.g. it's becomes it''s. Null passes through as null, which string concatenation
        /// then treats as empty.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
        
        [HttpPost]
        [Route("[action]")]
        [Route("api/Hardware/connectdevice")]
        public string connectdevice(string DeviceSrNo)
        {
            string[] _str = new string[5];
            string apistatus ="";
            string status="";
            

             SearchTest deviceManager = new SearchTest();
           int result= deviceManager.connect_device(DeviceSrNo.Trim());
           // A connect_device result of exactly 1 is the only success case; 0, negatives or any
           // other code all map to Device Not Connected.
           if(result ==1)
           {
               // The reply is literal JSON text returned as a plain string, not an object that the
               // framework serializes.
               status = "{\"status\": \"success\"}";
           }
           else
           {
               status = "{\"status\": \"Device Not Connected\"}";
           }

            return status;
        }


          [HttpPost]
        [Route("[action]")]
        [Route("api/Hardware/DownloadUsers")]
        public string DownLoadUsers(string DeviceSrNo)
        {
            string[] _str = new string[5];
            string apistatus ="";
            string status="";
            

              SearchTest deviceManager = new SearchTest();
           int result= deviceManager.connect_device(DeviceSrNo.Trim());
           if(result ==1)
           {
               status = "{\"status\": \"success\"}";
                // The status is fixed before DownloadUser runs, and that call's outcome is not
                // inspected.
                deviceManager.DownloadUser(DeviceSrNo.Trim());

           }
           else
           {
               status = "{\"status\": \"Device Not Connected\"}";
           }

            return status;
        }



 [HttpPost]
        [Route("[action]")]
        [Route("api/Hardware/SetTime")]
 public string SetTime(string DeviceSrNo)
        {
            string[] _str = new string[5];
            string apistatus ="";
            string status="";
            
              SearchTest deviceManager = new SearchTest();
           int result= deviceManager.connect_device(DeviceSrNo.Trim());
           if(result ==1)
           {
               status = "{\"status\": \"success\"}";
               // Runs only after a successful connect, with the serial trimmed the same way as for
               // connect_device.
               deviceManager.SetTime(DeviceSrNo.Trim());
           }
           else
           {
               status = "{\"status\": \"Device Not Connected\"}";
           }

            return status;
        }


    
        [HttpPost]
        [Route("[action]")]
        [Route("api/Hardware/DownloadPhotosFace")]
        public string DownloadPhotosFace(string DeviceSrNo,string UserList)
        {
            string[] _str = new string[5];
            string apistatus ="";
            string status="";
            
              SearchTest deviceManager = new SearchTest();
           int result= deviceManager.connect_device(DeviceSrNo.Trim());
           if(result ==1)
           {
               status = "{\"status\": \"success\"}";

               // The domain lookup through the device call all sits in a try with an empty catch.
               // A database or device error therefore leaves the success status already set in
               // place.
               try
               {
                string connectionstring = Database._WF_APPLICATION;
            
                // Finds the Domain of an active machine with this serial whose loginID matches a
                // user_info Domain. That user's On_Date must be fewer than 400 days before today,
                // counted with SQL Server DATEDIFF in days.
                System.Data.DataTable  machines=Database.ExecuteTextDataTable  (connectionstring, "Select m.Domain  from  MachineDetails m,User_info u Where m.Active=1 and   Srno='" +  SqlText(DeviceSrNo.Trim())  + "'   and m.loginID=u.Domain  and   DATEDIFF(DAY, u.On_Date , GETDATE()) <400");
                // With no matching machine row, nothing is sent, but the success status already
                // set is still returned.
                if(machines.Rows.Count>0)
                {
                    // Only the first row's Domain is used. It is trimmed of surrounding spaces
                    // before being passed as the first argument of the next query call.
                    string CompanyDomain =  machines.Rows[0]["Domain"].ToString().Trim();

                 // The domain goes where the connection string went in the previous query.
                 // UserList is matched as a single UserNo, not split, and only rows with
                 // Face='Yes' qualify.
                 System.Data.DataTable  dt=Database.ExecuteTextDataTable  (CompanyDomain, "select    UserNo,userName, Face     from   user_info  Where    UserNo='"   + SqlText(UserList)  +    "' and Face='Yes'");
                    if(dt.Rows.Count>0)
                    {

                // Only the first returned row is sent, with type 1 on this face path. DeviceSrNo
                // is passed as received, not trimmed.
                deviceManager.DdownloadEnrollPhoto(DeviceSrNo,dt.Rows[0]["UserNo"].ToString(),dt.Rows[0]["userName"].ToString(),1);

                }
                }
                
              }
              catch (Exception )
              {
                  
              }

           }
           else
           {
               status = "{\"status\": \"Device Not Connected\"}";
           }

            return status;
        }




            /// <summary>
            /// Same flow as DownloadPhotosFace, except users qualify when Numberoffingerprint cast
            /// to int is above 0, and the row is sent with type 2. The explicit route is
            /// api/Hardware/DownloadPhotosFinger, while the [action] route uses the name
            /// DownloadPhotos.
            /// </summary>
            [HttpPost]
        [Route("[action]")]
        [Route("api/Hardware/DownloadPhotosFinger")]
        public string DownloadPhotos(string DeviceSrNo,string UserList)
        {
            string[] _str = new string[5];
            string apistatus ="";
            string status="";
            
              SearchTest deviceManager = new SearchTest();
           int result= deviceManager.connect_device(DeviceSrNo.Trim());
           if(result ==1)
           {
               status = "{\"status\": \"success\"}";

               try
               {
                string connectionstring = Database._WF_APPLICATION;
            
                System.Data.DataTable  machines=Database.ExecuteTextDataTable  (connectionstring, "Select m.Domain  from  MachineDetails m,User_info u Where m.Active=1 and   Srno='" +  SqlText(DeviceSrNo.Trim())  + "'   and m.loginID=u.Domain  and   DATEDIFF(DAY, u.On_Date , GETDATE()) <400");
                if(machines.Rows.Count>0)
                {
                    string CompanyDomain =  machines.Rows[0]["Domain"].ToString().Trim();

                 System.Data.DataTable  dt=Database.ExecuteTextDataTable  (CompanyDomain, "select    UserNo,userName, Face,Numberoffingerprint     from   user_info  Where    UserNo='"   + SqlText(UserList)  +    "' and cast (Numberoffingerprint as int)>0");
                    if(dt.Rows.Count>0)
                    {
                deviceManager.DdownloadEnrollPhoto(DeviceSrNo,dt.Rows[0]["UserNo"].ToString(),dt.Rows[0]["userName"].ToString(),2);
                }
                }
                
              }
              catch (Exception )
              {
                  
              }

           }
           else
           {
               status = "{\"status\": \"Device Not Connected\"}";
           }

            return status;
        }


          [HttpPost]
        [Route("[action]")]
        [Route("api/Hardware/DownloadPhotosNew")]
        public string DownloadPhotosNew(string DeviceSrNo,string UserList)
        {
            string[] _str = new string[5];
            string apistatus ="";
            string status="";
            
              SearchTest deviceManager = new SearchTest();
           int result= deviceManager.connect_device(DeviceSrNo.Trim());
           if(result ==1)
           {
               status = "{\"status\": \"success\"}";

               try
               {
                string connectionstring = Database._WF_APPLICATION;
            
                System.Data.DataTable  machines=Database.ExecuteTextDataTable  (connectionstring, "Select m.Domain  from  MachineDetails m,User_info u Where m.Active=1 and   Srno='" +  SqlText(DeviceSrNo.Trim())  + "'   and m.loginID=u.Domain  and   DATEDIFF(DAY, u.On_Date , GETDATE()) <400");
                if(machines.Rows.Count>0)
                {
                    string CompanyDomain =  machines.Rows[0]["Domain"].ToString().Trim();

                 // This query has no Face or fingerprint filter. Every row for the UserNo is
                 // returned and checked in the loop below.
                 System.Data.DataTable  dt=Database.ExecuteTextDataTable  (CompanyDomain, "select     UserNo,userName, Face,Numberoffingerprint     from   user_info  Where    UserNo='"   + SqlText(UserList)  +    "'");
                    if(dt.Rows.Count>0)
                    {
                        // Each row can trigger up to two device calls: type 1 when Face is exactly
                        // "Yes" (case-sensitive compare) and type 2 when Numberoffingerprint
                        // parses above 0. A row with Face "Yes" and 3 fingerprints sends both.
                        for(int i=0;i<=dt.Rows.Count-1;i++)
                        {
                              if(dt.Rows[i]["Face"].ToString()=="Yes")
                              {
deviceManager.DdownloadEnrollPhoto(DeviceSrNo,dt.Rows[i]["UserNo"].ToString(),dt.Rows[i]["userName"].ToString(),1);
                              }

                            // int.Parse throws on an empty or non-numeric value, including a
                            // database null that ToString turns into "". Because the try wraps the
                            // whole loop, that ends processing of the remaining rows while the
                            // reply still says success.
                            if(int.Parse(dt.Rows[i]["Numberoffingerprint"].ToString())>0)
                            {

deviceManager.DdownloadEnrollPhoto(DeviceSrNo,dt.Rows[i]["UserNo"].ToString(),dt.Rows[i]["userName"].ToString(),2);
                            }
                        }

                
                }
                }
                
              }
              catch (Exception )
              {
                  
              }

           }
           else
           {
               status = "{\"status\": \"Device Not Connected\"}";
           }

            return status;
        }


        [HttpPost]
        [Route("[action]")]
        [Route("api/Hardware/DeleteUserList")]
        public string DeleteUserList(string DeviceSrNo,string UserList)
        {
            string[] _str = new string[5];
            string apistatus ="";
            string status="";
            

           SearchTest deviceManager = new SearchTest();
           int result= deviceManager.connect_device(DeviceSrNo.Trim());
           if(result ==1)
           {
               status = "{\"status\": \"success\"}";
               // UserList is forwarded untouched in whatever format SearchTest.DeleteUserList
               // expects; only the serial is trimmed.
               deviceManager.DeleteUserList(DeviceSrNo.Trim(), UserList);
           }
           else
           {
               status = "{\"status\": \"Device Not Connected\"}";
           }

            return status;
        }



        [HttpPost]
        [Route("[action]")]
        [Route("api/Hardware/UploadUserList")]
        public string UploadUserList(string DeviceSrNo,string UserList)
        {
            string[] _str = new string[5];
            string apistatus ="";
            string status="";
            

           SearchTest deviceManager = new SearchTest();
           int result= deviceManager.connect_device(DeviceSrNo.Trim());
           if(result ==1)
           {
               status = "{\"status\": \"success\"}";
               // Only the serial is trimmed; UserList reaches SearchTest exactly as posted.
               deviceManager.UploadUserList(DeviceSrNo.Trim(), UserList);
               
           }
           else
           {
               status = "{\"status\": \"Device Not Connected\"}";
           }

            return status;
        }



        [HttpPost]
        [Route("[action]")]
        [Route("api/Hardware/Set_Remove_Admin")]
    public string Set_Remove_Admin(string DeviceSrNo,string UserList,int Type)
        {
            string[] _str = new string[5];
            string apistatus ="";
            string status="";
            

           SearchTest deviceManager = new SearchTest();
           int result= deviceManager.connect_device(DeviceSrNo.Trim());
           if(result ==1)
           {
               status = "{\"status\": \"success\"}";

               // Type is bound from the request as an int and forwarded unchanged; a missing value
               // binds as 0.
               deviceManager.Set_Remove_Admin(DeviceSrNo.Trim(), UserList,Type);
               
           }
           else
           {
               status = "{\"status\": \"Device Not Connected\"}";
           }

            return status;
        }




        [HttpPost]
        [Route("[action]")]
        [Route("api/Hardware/UploadCardindevice")]
        public string UploadCardindevice(string DeviceSrNo,string UserList)
        {
            string[] _str = new string[5];
            string apistatus ="";
            string status="";
            

           SearchTest deviceManager = new SearchTest();
           int result= deviceManager.connect_device(DeviceSrNo.Trim());
           if(result ==1)
           {
               status = "{\"status\": \"success\"}";
               // Forwards the raw UserList after a successful connect. No database lookup is
               // involved, unlike the photo download actions.
               deviceManager.UploadCardindevice(DeviceSrNo.Trim(), UserList);
               
           }
           else
           {
               status = "{\"status\": \"Device Not Connected\"}";
           }

            return status;
        }


        [HttpPost]
        [Route("[action]")]
        [Route("api/Hardware/RemoveCardList")]
        public string RemoveCardList(string DeviceSrNo,string UserList)
        {
            string[] _str = new string[5];
            string apistatus ="";
            string status="";
            

           SearchTest deviceManager = new SearchTest();
           int result= deviceManager.connect_device(DeviceSrNo.Trim());
           if(result ==1)
           {
               status = "{\"status\": \"success\"}";
               // Calls RemovecardList (lower-case c) on SearchTest. The response text is the same
               // as for the upload actions.
               deviceManager.RemovecardList(DeviceSrNo.Trim(), UserList);
               
           }
           else
           {
               status = "{\"status\": \"Device Not Connected\"}";
           }

            return status;
        }



        [HttpPost]
        [Route("[action]")]
        [Route("api/Hardware/UploadUserfromphoto")]
       public string UploadUserfromphoto([FromBody] JObject datos)
        {
            string[] _str = new string[5];
            string apistatus ="";
            string status="";
            string DeviceSrNo= datos.Value<string> ("DeviceSrNo"); 
            string Empid= datos.Value<string> ("Empid"); 
            string UserName= datos.Value<string> ("UserName"); 
            string Imagedata= datos.Value<string> ("Imagedata"); 
            



           SearchTest deviceManager = new SearchTest();
           int result= deviceManager.connect_device(DeviceSrNo.Trim());
           if(result ==1)
           {
               status = "{\"status\": \"success\"}";

               // DeviceSrNo is trimmed for connect_device but passed here as received, together
               // with Empid, UserName and the Imagedata string.
               deviceManager.UploadUserfromphoto(DeviceSrNo,Empid,UserName,Imagedata);
               
           }
           else
           {
               status = "{\"status\": \"Device Not Connected\"}";
           }

            return status;
        }




         [HttpPost]
        [Route("[action]")]
        [Route("api/Hardware/UploadUserEnrolldataFace")]
        public string UploadUserEnrolldataFace(string DeviceSrNo,string UserList)
        {
            string[] _str = new string[5];
            string apistatus ="";
            string status="";
            

           SearchTest deviceManager = new SearchTest();
           int result= deviceManager.connect_device(DeviceSrNo.Trim());
           if(result ==1)
           {
               status = "{\"status\": \"success\"}";
               // The face and finger variants differ only in which SearchTest upload method they
               // call; both forward UserList untouched.
               deviceManager.UploadUserEnrolldataFace(DeviceSrNo.Trim(), UserList);
               
           }
           else
           {
               status = "{\"status\": \"Device Not Connected\"}";
           }
            return status;
        }


      [HttpPost]
        [Route("[action]")]
        [Route("api/Hardware/UploadUserEnrolldataFinger")]
        public string UploadUserEnrolldataFinger(string DeviceSrNo,string UserList)
        {
            string[] _str = new string[5];
            string apistatus ="";
            string status="";
            

           SearchTest deviceManager = new SearchTest();
           int result= deviceManager.connect_device(DeviceSrNo.Trim());
           if(result ==1)
           {
               status = "{\"status\": \"success\"}";
               // Same connect-then-call flow as the face variant, but this calls
               // UploadUserEnrolldataFinger instead.
               deviceManager.UploadUserEnrolldataFinger(DeviceSrNo.Trim(), UserList);
               
           }
           else
           {
               status = "{\"status\": \"Device Not Connected\"}";
           }

            return status;
        }




        [HttpPost]
        [Route("[action]")]
        [Route("api/Hardware/UploadUserName")]
        public string UploadUserName(string DeviceSrNo,string UserList)
        {
            string[] _str = new string[5];
            string apistatus ="";
            string status="";
            

           SearchTest deviceManager = new SearchTest();
           int result= deviceManager.connect_device(DeviceSrNo.Trim());
           if(result ==1)
           {
               status = "{\"status\": \"success\"}";
               // Calls the same SearchTest.UploadUserList as the UploadUserList action, so both
               // routes perform the same device operation.
               deviceManager.UploadUserList(DeviceSrNo.Trim(), UserList);
             
               
           }
           else
           {
               status = "{\"status\": \"Device Not Connected\"}";
           }

            return status;
        }








        
        [HttpPost]
        [Route("[action]")]
        [Route("api/Hardware/RemoveAdmin")]
        public string RemoveAdmin(string DeviceSrNo,string UserList)
        {
            string[] _str = new string[5];
            string apistatus ="";
            string status="";
            

           SearchTest deviceManager = new SearchTest();
           int result= deviceManager.connect_device(DeviceSrNo.Trim());
           if(result ==1)
           {
               status = "{\"status\": \"success\"}";
               // Calls Removeadmin with the raw UserList; Set_Remove_Admin is the variant that
               // also takes a Type.
               deviceManager.Removeadmin(DeviceSrNo.Trim(), UserList);
               
           }
           else
           {
               status = "{\"status\": \"Device Not Connected\"}";
           }

            return status;
        }

         [HttpPost]
        [Route("[action]")]
        [Route("api/Hardware/DownloadLogs")]
        public string DownloadLogs(string DeviceSrNo)
        {
            string[] _str = new string[5];
            string apistatus ="";
            string status="";
            

           SearchTest deviceManager = new SearchTest();
           int result= deviceManager.connect_device(DeviceSrNo.Trim());
           if(result ==1)
           {
               status = "{\"status\": \"success\"}";
               // Nothing from DownloadLogs is returned to the caller beyond the fixed status, so
               // where the logs go is up to SearchTest.
               deviceManager.DownloadLogs(DeviceSrNo.Trim());
           }
           else
           {
               status = "{\"status\": \"Device Not Connected\"}";
           }

            return status;
        }
         [HttpPost]
        [Route("[action]")]
        [Route("api/Hardware/DownloadLogsall")]
        public string DownloadLogsall(string DeviceSrNo)
        {
            string[] _str = new string[5];
            string apistatus ="";
            string status="";
            

           SearchTest deviceManager = new SearchTest();
           int result= deviceManager.connect_device(DeviceSrNo.Trim());
           if(result ==1)
           {
               status = "{\"status\": \"success\"}";
               // Uses DownloadLogsAll rather than DownloadLogs; the route spells it
               // DownloadLogsall.
               deviceManager.DownloadLogsAll(DeviceSrNo.Trim());
           }
           else
           {
               status = "{\"status\": \"Device Not Connected\"}";
           }

            return status;
        }
        [HttpPost]
        [Route("[action]")]
        [Route("api/Hardware/RepairLogIndex")]
        public string RepairLogIndex(string DeviceSrNo)
        {
            string[] _str = new string[5];
            string apistatus ="";
            string status="";
            

           SearchTest deviceManager = new SearchTest();
           int result= deviceManager.connect_device(DeviceSrNo.Trim());
           if(result ==1)
           {
               status = "{\"status\": \"success\"}";
               // Runs RepairLogIndex after connect. As with the other calls here, its result is
               // not reported.
               deviceManager.RepairLogIndex(DeviceSrNo.Trim());
           }
           else
           {
               status = "{\"status\": \"Device Not Connected\"}";
           }

            return status;
        }


           [HttpPost]
        [Route("[action]")]
        [Route("api/Hardware/ReadTimeGroupOld")]
        public string ReadTimeGroupOld(string DeviceSrNo)
        {
            string[] _str = new string[5];
            string apistatus ="";
            SearchTest deviceManager = new SearchTest();
             // No connect_device check precedes this call. The string returned by SearchTest is
             // passed straight back as the response body.
             return  deviceManager.ReadTimeGroupOld(DeviceSrNo.Trim());
        }

        [HttpPost]
        [Route("[action]")]
        [Route("api/Hardware/ReadTimeGroup")]
        public string ReadTimeGroup(string DeviceSrNo)
        {
            string[] _str = new string[5];
            string apistatus ="";
            SearchTest deviceManager = new SearchTest();
             // Same direct pass-through as ReadTimeGroupOld, but calling ReadTimeGroup.
             return  deviceManager.ReadTimeGroup(DeviceSrNo.Trim());    
        }

           [HttpPost]
        [Route("[action]")]
        [Route("api/Hardware/WriteTimeGroup")]
        public string WriteTimeGroup(string DeviceSrNo,string JsonData)
        {
            string[] _str = new string[5];
            string apistatus ="";
            SearchTest deviceManager = new SearchTest();
             // JsonData is forwarded untrimmed and unparsed, so any checking of it happens inside
             // SearchTest.WriteTimeGroup.
             return  deviceManager.WriteTimeGroup(DeviceSrNo.Trim(),JsonData);   
        }

           [HttpPost]
        [Route("[action]")]
        [Route("api/Hardware/ClearTimeGroup")]
        public string ClearTimeGroup(string DeviceSrNo)
        {
            string[] _str = new string[5];
            string apistatus ="";
            SearchTest deviceManager = new SearchTest();
             // Returns ClearTimeGroup's string as is, again without a prior connect check.
             return  deviceManager.ClearTimeGroup(DeviceSrNo.Trim());    
        }

         [HttpPost]
        [Route("[action]")]
        [Route("api/Hardware/OpenDoor")]
        public string OpenDoor(string DeviceSrNo)
        {
            string[] _str = new string[5];
            string apistatus ="";
            string status="";
            

           SearchTest deviceManager = new SearchTest();
           int result= deviceManager.connect_device(DeviceSrNo.Trim());
           if(result ==1)
           {
               status = "{\"status\": \"success\"}";
               // The door command is sent only after connect_device returns 1. The reply does not
               // reflect whether the door actually opened.
               deviceManager.OpenDoor(DeviceSrNo.Trim());
           }
           else
           {
               status = "{\"status\": \"Device Not Connected\"}";
           }

            return status;
        }

    }
}
