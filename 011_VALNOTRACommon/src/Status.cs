/*
 * Enumerations of plan, unit and keyword states and keyword match types, with a second set whose
 * names start with Qihu. The first set uses separate number ranges per enum (21–25, 31–33, 41–50),
 * so one of their values also identifies which enum it came from.
 */
namespace VALNOTRA.Common
{
    public enum PlanStatus
    {
        Normal = 21,
        Pending = 22,
        Paused = 23,
        PlanBudgetHasRunOut = 24,
        AccountBudgetHasRunOut = 25,
        /// <summary>
        /// Suspend is an alias for Paused (23), so parsing "Suspend" returns Paused, and ToString
        /// on 23 may give either name.
        /// </summary>
        Suspend = Paused,
    }

    public enum UnitStatus
    {
        Normal = 31,
        UnitPaused = 32,
        PlanPaused = 33,
        Suspend = UnitPaused,
    }

    public enum WordMatchType
    {
        ExactMatch = 1,
        AbroadMatch = 2,
        PhraseCoreContainMatch = 3,
        PhraseSynonymyContainMatch = 4,
        PhraseExactContainMatch = 5,
        /// <summary>
        /// Each name below reuses a value above; for example Exact, 精确 and ExactMatch are all 1.
        /// </summary>
        Exact = ExactMatch,
        Abroad = AbroadMatch,
        Broad = AbroadMatch,
        PhraseCore = PhraseCoreContainMatch,
        PhraseSynonyms = PhraseSynonymyContainMatch,
        PhraseExact = PhraseExactContainMatch,
        精确 = ExactMatch,
        广泛 = AbroadMatch,
        短语 = PhraseCoreContainMatch,
        短语精确 = PhraseExactContainMatch,
        短语同义词 = PhraseSynonymyContainMatch,
    }

    public enum WordStatus
    {
        Normal = 41,
        Paused = 42,
        NotSuitable = 43,
        InvalidSearch = 44,
        ToBeActivated = 45,
        Reviewing = 46,
        LowSearchVolume = 47,
        InvalidPartSearch = 48,
        InvalidPCSearch = 49,
        InvalidMobileSearch = 50,
    }

    /*======= Qihu ========*/
    public enum QihuPlanStatus
    {
        /// <summary>
        /// These values do not line up with PlanStatus, so converting by casting breaks: Paused is
        /// 1 here but 23 there.
        /// </summary>
        Normal = 0,
        Paused = 1,
        AccountBudgetHasRunOut = 2,
        PlanBudgetHasRunOut = 3,
        PlanOutDate = 4,
        PlanOutDateRange = 5
    }

    public enum QihuUnitStatus
    {
        Normal = 0,
        UnitPaused = 1,
        PlanPaused = 2,
    }

    public enum QihuWordMatchType
    {
        ExactMatch = 1,
        AbroadMatch = 2,
        PhraseMatch =3,
    }

    public enum QihuWordStatus
    {
        Normal = 0,
        Paused = 1,
        ToBeReview =2,
        Reviewing = 3,
        ReviewFailed = 4,
        InvalidSearch=5,
    }
}
