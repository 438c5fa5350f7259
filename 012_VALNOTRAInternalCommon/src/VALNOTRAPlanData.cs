using VALNOTRA.Common;
using VALNOTRA.Medical.Model;

namespace VALNOTRA.Internal.Common
{
    /// <summary>
    /// Adds a MedicalPlanStatus to VALNOTRAPlan.
    /// </summary>
    public class VALNOTRAPlanData : VALNOTRAPlan
    {
        public MedicalPlanStatus MedicalStatus { get; set; }
    }
}
