/*
 * Translates each Achievement enum value into the string id reported for it, through one static
 * read-only dictionary built when the class is first used. GetAchievementId is the only way in: it
 * looks the value up and says whether a mapping exists, so callers can skip reporting instead of
 * failing. The enum and the dictionary must be kept in step by hand; each of the 27 members shown
 * currently has exactly one entry.
 */
using System.Collections.Generic;

public class NoodleAchievementIds
{
    /// <summary>
    /// Members carry no explicit values, so they number 0 to 26 in declaration order; the lookup is
    /// keyed by member, not by position, so reordering them does not change which id a member maps
    /// to, only its underlying integer.
    /// </summary>
    public enum Achievement
    {
        COMPLETE_EPISODE_ONE           ,
        COMPLETE_EPISODE_TWO           ,
        COMPLETE_GAME                  ,
        DISCOVER_ALL_SECRETS           ,
        COLLECT_ALL_DATABANKS          ,
        UNLOCK_BONUS_ONE               ,
        UNLOCK_BONUS_TWO               ,
        UNLOCK_BONUS_THREE             ,
        BREAK_WOODBOXES                ,
        HACK_TERMINALS                 ,
        COLLECT_ITEMS                  ,
        CONSUME_HEALTHPACKS            ,
        USE_SHIELDS                    ,
        PLAYER_DROWN                   ,
        SURVIVE_BONUS_TIME             ,
        BEAT_BONUS_TIME                ,
        CONSUME_TEA                    ,
        FIND_ROVER                     ,
        FIND_OFFICE                    ,
        FIND_GUARDS                    ,
        COLLECT_DATABANKS              ,
        DETONE_CONTAINERS              ,
        PLAYER_FALL                    ,
        RESCUE_HAROLD                  ,
        LOOT_CONTAINERS                ,
        FAIL_HACK                      ,
        RECEIVE_SHOCK                  ,
    }

    /// <summary>
    /// The collection initializer calls Add for each pair, so listing the same key twice throws
    /// while the type is initialized, and the class then cannot be used at all. A member added to
    /// the enum without an entry here simply makes GetAchievementId return false.
    /// </summary>
    private readonly static Dictionary<Achievement, string> achievementIdMappings = new Dictionary<Achievement, string>
    {
        { Achievement.COMPLETE_EPISODE_ONE          , "ACHIEVEMENT_ID_01"},
        { Achievement.COMPLETE_EPISODE_TWO          , "ACHIEVEMENT_ID_02"},
        { Achievement.COMPLETE_GAME                 , "ACHIEVEMENT_ID_03"},
        { Achievement.DISCOVER_ALL_SECRETS          , "ACHIEVEMENT_ID_04"},     
        { Achievement.COLLECT_ALL_DATABANKS         , "ACHIEVEMENT_ID_05"},
        { Achievement.UNLOCK_BONUS_ONE              , "ACHIEVEMENT_ID_06"},
        { Achievement.UNLOCK_BONUS_TWO              , "ACHIEVEMENT_ID_07"},
        { Achievement.UNLOCK_BONUS_THREE            , "ACHIEVEMENT_ID_08"},
        { Achievement.BREAK_WOODBOXES               , "ACHIEVEMENT_ID_09"},
        { Achievement.HACK_TERMINALS                , "ACHIEVEMENT_ID_10"},
        { Achievement.COLLECT_ITEMS                 , "ACHIEVEMENT_ID_11"},
        { Achievement.CONSUME_HEALTHPACKS           , "ACHIEVEMENT_ID_12"},
        { Achievement.USE_SHIELDS                   , "ACHIEVEMENT_ID_13"},
        { Achievement.PLAYER_DROWN                  , "ACHIEVEMENT_ID_14"},
        { Achievement.SURVIVE_BONUS_TIME            , "ACHIEVEMENT_ID_15"},
        { Achievement.BEAT_BONUS_TIME               , "ACHIEVEMENT_ID_16"},
        { Achievement.CONSUME_TEA                   , "ACHIEVEMENT_ID_17"},
        { Achievement.FIND_ROVER                    , "ACHIEVEMENT_ID_18"},
        { Achievement.FIND_OFFICE                   , "ACHIEVEMENT_ID_19"},
        { Achievement.FIND_GUARDS                   , "ACHIEVEMENT_ID_20"},
        { Achievement.COLLECT_DATABANKS             , "ACHIEVEMENT_ID_21"},
        { Achievement.DETONE_CONTAINERS             , "ACHIEVEMENT_ID_22"},
        { Achievement.PLAYER_FALL                   , "ACHIEVEMENT_ID_23"},
        { Achievement.RESCUE_HAROLD                 , "ACHIEVEMENT_ID_24"},
        { Achievement.LOOT_CONTAINERS               , "ACHIEVEMENT_ID_25"},
        { Achievement.FAIL_HACK                     , "ACHIEVEMENT_ID_26"},
        { Achievement.RECEIVE_SHOCK                 , "ACHIEVEMENT_ID_27"},
    };

    /// <summary>
    /// Returns true with the mapped id in result, or false with result set to null when the value
    /// has no entry; for example, passing RESCUE_HAROLD yields true and "ACHIEVEMENT_ID_24".
    /// </summary>
    public static bool GetAchievementId(Achievement achievementEnum, out string result)
    {
        return achievementIdMappings.TryGetValue(achievementEnum, out result);
    }
}
