/*
 * Holds a patient identifier and a CPID value as strings.
 */
namespace CCD.DAL
{
    public class CCDLog
    {
        public string patientId { get; set; }
        public string CPID { get; set; }
       
        
    }
}
