/*
 * Master message entity; holds only its arrival time as a binary DateTime.
 */
namespace Norritix.Mobile.Model.Entities
{
    public class MasterMessage
    {
        public long DxmArrivalTimeUtc { get; set; }
    }
}
