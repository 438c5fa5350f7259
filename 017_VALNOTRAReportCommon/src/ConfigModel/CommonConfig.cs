/*
 * Declares an empty class marked serializable that holds no settings.
 */
using System;

namespace VALNOTRA.Report.Common.ConfigModel
{
    [Serializable]
    public class CommonConfig
    {
    }
}
