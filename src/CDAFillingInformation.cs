/*
 * Carries two connection strings, ConnString and LexiConnString, behind plain get/set properties
 * with no checks. The three constructors set both strings, only ConnString, or neither, and any
 * string not set stays null until its property is assigned.
 */
using System.Data.SqlClient;
using CCD.DAL;

namespace CCD
{
    public class CDAFillingInformation
    {
         string ConnString;
         string LexiConnString;
         public string prt_ConnectionString
         {
             get
             {
                 return ConnString;
             }
             set
             {
                 ConnString = value;
             }
         }
         public string prt_LexiConnectionString
         {
             get
             {
                 return LexiConnString;
             }
             set
             {
                 LexiConnString = value;
             }
         }
        public CDAFillingInformation(string ConnectionString)
        {
              prt_ConnectionString=ConnectionString;
        }
         /// <summary>
         /// Stores both strings through their properties, just as later assignments would.
         /// </summary>
         public CDAFillingInformation(string ConnectionString,string LexiConnectionString)
        {
              prt_ConnectionString=ConnectionString;
              prt_LexiConnectionString = LexiConnectionString;
        }
        public CDAFillingInformation()
        {
             
        }
        
    }
}
