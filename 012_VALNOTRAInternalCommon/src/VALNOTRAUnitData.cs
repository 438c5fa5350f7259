using VALNOTRA.Common;
using VALNOTRA.Medical.Model;

namespace VALNOTRA.Internal.Common
{
    /// <summary>
    /// Adds a display image index and a MedicalUnitStatus to VALNOTRAUnit.
    /// </summary>
    public class VALNOTRAUnitData : VALNOTRAUnit
    {
        private int _imageIndex;
        public int ImageIndex
        {
            get
            {
                return _imageIndex;
            }
            set
            {
                _imageIndex = value;
            }
        }

        public MedicalUnitStatus MedicalStatus;
    }
}
