/// <summary>
/// Holds the game's id enums. ItemIds, QIds, DIds and LocIds are numbered from 1 without gaps, and
/// the first three are cast to int for the loaders and the quest log. ItemLoader.GetRandomItem
/// draws from 1 up to the ItemIds name count, so item values must stay contiguous from 1; with two
/// items it draws 1 or 2. WorldObjects has no explicit values and so starts at 0.
/// </summary>
public class Names
{
    public enum ItemIds
    {
        PENDANT = 1,
        SCRAPS = 2
    }

    public enum WorldObjects
    {
        TRANSFORMATOR_CLICKABLE,
        RED_BUTTON_CLICKABLE,
        KOHOUTEK_CLICKABLE
    }

    public enum QIds
    {
        KILL_SKRIN_QUEST = 1,
        PICK_QUEST = 2,
        REACH_LOC_BUDOVA_QUEST = 3,
        GET_TO_1_VILLAGE_QUEST = 4,
        FIND_MISSING_PERSON_QUEST = 5,
        BRING_MISSING_PERSON_BACK_QUEST = 6,
        COLLECT_PARTS_QUEST = 7,
        SEARCH_THE_WAREHOUSE_QUEST = 8,
        RUN_FOR_HELP_QUEST = 9,
        FIX_ELECTRICITY_QUEST = 10,
        BRING_INFORMATION_QUEST = 11,
        ASK_FOR_HELP_QUEST = 12,
        SPRINKLE_THE_GASHOUSE_QUEST = 13,
        FINAL_ASSAULT_QUEST = 14
    }

    public enum DIds
    {
        WELCOME = 1,
        KILL_SKRIN_DIALOG = 2,
        WELCOME_INTRO_DIALOG = 3,
        WELCOME_PLAYER_ZOOMING = 4,

        FIND_MISSING_PERSON_DIALOG = 5,
        BRING_MISSING_PERSON_BACK = 6,
        PENDANT_FOUND_DIALOG = 7,
        MISSING_PERSON_BROUGHT_DIALOG = 8,

        PARTS_COLLECTED_DIALOG = 9,
        BRING_INFORMATION_DIALOG = 10,
        INFORMATION_DELIVERED_DIALOG = 11,
        ENGINEER_DIES_DIALOG = 12,

        GASHOUSE_ON_FIRE_DIALOG = 13,
        SAVE_GASHOUSE_DIALOG = 14,

        TRAF_OX_DIALOG = 15,

        FINAL_ASSAULT_ASK_HELP = 16
    }

    public enum LocIds
    {
        LOC_SCOUT_HOUSE = 1,
        LOC_GET_TO_1_VILLAGE = 2,
        MISSING_PERSON_LOCATION = 3,
        BRING_BACK_MISSING_PERSON_LOCATION = 4,
        WAREHOUSE_LOCATION = 5,
        SECOND_VILLAGE_LOCATION = 6,
        LAKE_AREA_NO_QUEST = 7,
        INFORMATION_BACK_LOCATION = 8,
        MINE_EXPLOSION_LOCATION = 9
    }
}
