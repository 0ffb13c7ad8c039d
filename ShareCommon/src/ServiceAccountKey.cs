/*
 * Holds one settable string property, project_id, and no behavior.
 */
namespace ShareCommon
{
   public class ServiceAccountKey
    {
        public string project_id { get; set; }
    }

}
