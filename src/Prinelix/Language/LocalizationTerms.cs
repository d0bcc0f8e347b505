/*
 * Defines one flat set of string keys as public constants, each of whose value spells out its own
 * identifier, so any code that passes one of these keys passes exactly the name written at the
 * call site. The keys are grouped only by comments and by shared name prefixes such as MAIN_MENU_,
 * OPTIONS_, INPUT_ACTION_, QUALITY_ or INTERACTIVE_TYPE_; nothing in the class enforces that
 * grouping or links one group to another. Three static methods build keys at run time instead of
 * naming a constant: two put a prefix in front of a name after turning its spaces into underscores
 * and upper-casing it, and the third puts its prefix in front of the name unchanged. The class
 * keeps no state, so no member depends on another having been called first.
 */
using System;

namespace Prinelix.Language
{
    /// <summary>
    /// Every member is either a compile-time constant or a static method, so nothing here needs an
    /// instance and no value can change at run time. Because these are const rather than static
    /// readonly, the C# compiler copies each value into every assembly that reads it; if a value is
    /// edited, assemblies built against the old value keep the old string until they are rebuilt.
    /// Identifiers are unique within a class and each value equals its identifier, so no two
    /// constants here share a value, and each can also serve as a switch case label or an attribute
    /// argument.
    /// </summary>
    public class LocalizationTerms
    {
        //All scenes
        //None
        public const string NONE = "NONE";
        //Loading
        public const string TEXT_LOADING = "TEXT_LOADING";
        //Error
        public const string TEXT_ERROR = "TEXT_ERROR";
        //Warning
        public const string TEXT_WARNING = "TEXT_WARNING";
        //Sorry
        public const string TEXT_SORRY = "TEXT_SORRY";
        //Update
        public const string TEXT_UPDATE = "TEXT_UPDATE";
        //Attention
        public const string TEXT_ATTENTION = "TEXT_ATTENTION";
        //Make Save
        public const string TEXT_SAVE = "TEXT_SAVE";
        //Quit
        public const string TEXT_QUIT = "TEXT_QUIT";
        //Quit question
        public const string TEXT_QUIT_DESC = "TEXT_QUIT_DESC";
        //Quit to Desktop
        public const string TEXT_QUIT_TO_DESKTOP = "TEXT_QUIT_TO_DESKTOP";
        //Off
        public const string TEXT_OFF = "TEXT_OFF";
        //On
        public const string TEXT_ON = "TEXT_ON";
        //Laptop
        public const string TEXT_LAPTOP = "TEXT_LAPTOP";
        //Low
        public const string TEXT_LOW = "TEXT_LOW";
        //Medium
        public const string TEXT_MEDIUM = "TEXT_MEDIUM";
        //High
        public const string TEXT_HIGH = "TEXT_HIGH";
        //Ultra
        public const string TEXT_ULTRA = "TEXT_ULTRA";
        /// <summary>
        /// The BUTTON_ keys carry no screen prefix, while several screens below declare their own
        /// button keys, such as OPTIONS_MENU_BUTTON_APPLY or NEW_GAME_MENU_BUTTON_BACK. Those are
        /// different strings from BUTTON_APPLY and BUTTON_BACK, so text stored under one is never
        /// found through the other, and every spelling a caller uses needs its own entry wherever
        /// these keys are resolved.
        /// </summary>
        public const string BUTTON_APPLY = "BUTTON_APPLY";
        public const string BUTTON_BACK = "BUTTON_BACK";
        public const string BUTTON_DEFAULT = "BUTTON_DEFAULT";
        public const string BUTTON_OK = "BUTTON_OK";
        public const string BUTTON_CANCEL = "BUTTON_CANCEL";
        public const string BUTTON_YES = "BUTTON_YES";
        public const string BUTTON_NO = "BUTTON_NO";
        public const string BUTTON_RESET = "BUTTON_RESET";
        public const string BUTTON_REMOVE = "BUTTON_REMOVE";
        /// <summary>
        /// BUTTON_START and NEW_GAME_MENU_BUTTON_START are separate strings, as are BUTTON_REMOVE
        /// and OPTIONS_INPUT_MENU_DB_BUTTON_REMOVE, so picking the generic key or the
        /// screen-specific one decides which entry is read. There is no BUTTON_CLOSE among these;
        /// the only close button key is MAIN_MENU_DB_BUTTON_CLOSE further down.
        /// </summary>
        public const string BUTTON_START = "BUTTON_START";

        //BootScreen
        public const string TEXT_SCREEN_LABEL_LOADING = "TEXT_SCREEN_LABEL_LOADING";
        /// <summary>
        /// The tip keys run without gaps from TIP_1 to TIP_22 and differ only in the trailing
        /// number. The class has no method that builds a tip key from an index, so a caller either
        /// names a constant or forms the string itself; in the second case it must match these
        /// values exactly, including the underscore before the number, and an index of 0 or above
        /// 22 matches no constant.
        /// </summary>
        public const string TEXT_SCREEN_LABEL_LOADING_TIP_1 = "TEXT_SCREEN_LABEL_LOADING_TIP_1";
        public const string TEXT_SCREEN_LABEL_LOADING_TIP_2 = "TEXT_SCREEN_LABEL_LOADING_TIP_2";
        public const string TEXT_SCREEN_LABEL_LOADING_TIP_3 = "TEXT_SCREEN_LABEL_LOADING_TIP_3";
        public const string TEXT_SCREEN_LABEL_LOADING_TIP_4 = "TEXT_SCREEN_LABEL_LOADING_TIP_4";
        public const string TEXT_SCREEN_LABEL_LOADING_TIP_5 = "TEXT_SCREEN_LABEL_LOADING_TIP_5";
        public const string TEXT_SCREEN_LABEL_LOADING_TIP_6 = "TEXT_SCREEN_LABEL_LOADING_TIP_6";
        public const string TEXT_SCREEN_LABEL_LOADING_TIP_7 = "TEXT_SCREEN_LABEL_LOADING_TIP_7";
        public const string TEXT_SCREEN_LABEL_LOADING_TIP_8 = "TEXT_SCREEN_LABEL_LOADING_TIP_8";
        public const string TEXT_SCREEN_LABEL_LOADING_TIP_9 = "TEXT_SCREEN_LABEL_LOADING_TIP_9";
        public const string TEXT_SCREEN_LABEL_LOADING_TIP_10 = "TEXT_SCREEN_LABEL_LOADING_TIP_10";
        public const string TEXT_SCREEN_LABEL_LOADING_TIP_11 = "TEXT_SCREEN_LABEL_LOADING_TIP_11";
        public const string TEXT_SCREEN_LABEL_LOADING_TIP_12 = "TEXT_SCREEN_LABEL_LOADING_TIP_12";
        public const string TEXT_SCREEN_LABEL_LOADING_TIP_13 = "TEXT_SCREEN_LABEL_LOADING_TIP_13";
        public const string TEXT_SCREEN_LABEL_LOADING_TIP_14 = "TEXT_SCREEN_LABEL_LOADING_TIP_14";
        public const string TEXT_SCREEN_LABEL_LOADING_TIP_15 = "TEXT_SCREEN_LABEL_LOADING_TIP_15";
        public const string TEXT_SCREEN_LABEL_LOADING_TIP_16 = "TEXT_SCREEN_LABEL_LOADING_TIP_16";
        public const string TEXT_SCREEN_LABEL_LOADING_TIP_17 = "TEXT_SCREEN_LABEL_LOADING_TIP_17";
        public const string TEXT_SCREEN_LABEL_LOADING_TIP_18 = "TEXT_SCREEN_LABEL_LOADING_TIP_18";
        public const string TEXT_SCREEN_LABEL_LOADING_TIP_19 = "TEXT_SCREEN_LABEL_LOADING_TIP_19";
        public const string TEXT_SCREEN_LABEL_LOADING_TIP_20 = "TEXT_SCREEN_LABEL_LOADING_TIP_20";
        public const string TEXT_SCREEN_LABEL_LOADING_TIP_21 = "TEXT_SCREEN_LABEL_LOADING_TIP_21";
        public const string TEXT_SCREEN_LABEL_LOADING_TIP_22 = "TEXT_SCREEN_LABEL_LOADING_TIP_22";
       
        //LoadingScreen
        public const string LOADING_PROGRESS_TEXT_INITIALIZING = "LOADING_PROGRESS_TEXT_INITIALIZING";
        /// <summary>
        /// Every progress key here shares the LOADING_PROGRESS_TEXT_ prefix and differs only in its
        /// last words. The order in which they are declared has no effect on their values and sets
        /// no order of use, since constants carry no sequence of their own.
        /// </summary>
        public const string LOADING_PROGRESS_TEXT_AUTHENTICATING = "LOADING_PROGRESS_TEXT_AUTHENTICATING";
        public const string LOADING_PROGRESS_TEXT_LOADING_WORLD = "LOADING_PROGRESS_TEXT_LOADING_WORLD";
        public const string LOADING_PROGRESS_TEXT_CREATING_WORLD = "LOADING_PROGRESS_TEXT_CREATING_WORLD";
        public const string LOADING_PROGRESS_TEXT_LOADING_OBJECTS = "LOADING_PROGRESS_TEXT_LOADING_OBJECTS";
        public const string LOADING_PROGRESS_TEXT_INITIALIZING_OBJECTS = "LOADING_PROGRESS_TEXT_INITIALIZING_OBJECTS";
        public const string LOADING_PROGRESS_TEXT_INITIALIZING_CRAFTING = "LOADING_PROGRESS_TEXT_INITIALIZING_CRAFTING";
        public const string LOADING_PROGRESS_TEXT_LOADING_SCENE = "LOADING_PROGRESS_TEXT_LOADING_SCENE";
        public const string LOADING_PROGRESS_TEXT_UNLOADING_ASSETS = "LOADING_PROGRESS_TEXT_UNLOADING_ASSETS";
        public const string LOADING_PROGRESS_TEXT_CLEANING_UP = "LOADING_PROGRESS_TEXT_CLEANING_UP";
        public const string LOADING_PROGRESS_TEXT_LOADING_STARTING_ZONE = "LOADING_PROGRESS_TEXT_LOADING_STARTING_ZONE";
        public const string LOADING_PROGRESS_TEXT_LOADING_CURRENT_ZONE = "LOADING_PROGRESS_TEXT_LOADING_CURRENT_ZONE";

        //BootScreen
        public const string BOOT_SCREEN_LABEL_PRESS_CONTROL_DESC = "BOOT_SCREEN_LABEL_PRESS_CONTROL_DESC";

        //Main Menu
        public const string MAIN_MENU_BUTTON_CONTINUE = "MAIN_MENU_BUTTON_CONTINUE";
        /// <summary>
        /// MAIN_MENU_BUTTON_CONTINUE is also the leading part of MAIN_MENU_BUTTON_CONTINUE_COOP,
        /// and MAIN_MENU_BUTTON_QUIT is the leading part of MAIN_MENU_BUTTON_QUIT_TO_DESKTOP.
        /// Comparing keys by equality keeps them apart; comparing by StartsWith would make the
        /// shorter key match both.
        /// </summary>
        public const string MAIN_MENU_BUTTON_CONTINUE_COOP = "MAIN_MENU_BUTTON_CONTINUE_COOP";
        public const string MAIN_MENU_BUTTON_NEW_GAME = "MAIN_MENU_BUTTON_NEW_GAME";
        public const string MAIN_MENU_BUTTON_CARTOGRAPHER = "MAIN_MENU_BUTTON_CARTOGRAPHER";
        public const string MAIN_MENU_BUTTON_LEADERBOARDS = "MAIN_MENU_BUTTON_LEADERBOARDS";
        public const string MAIN_MENU_BUTTON_OPTIONS = "MAIN_MENU_BUTTON_OPTIONS";
        /// <summary>
        /// RESUME and SAVE are main menu buttons in their own right, not aliases of TEXT_SAVE or of
        /// the BED_DB_BUTTON_SAVE and AIRCRAFT_DB_BUTTON_SAVE keys declared later; each of those is
        /// a distinct string.
        /// </summary>
        public const string MAIN_MENU_BUTTON_RESUME = "MAIN_MENU_BUTTON_RESUME";
        public const string MAIN_MENU_BUTTON_SAVE = "MAIN_MENU_BUTTON_SAVE";
        public const string MAIN_MENU_BUTTON_QUIT = "MAIN_MENU_BUTTON_QUIT";
        public const string MAIN_MENU_BUTTON_QUIT_TO_DESKTOP = "MAIN_MENU_BUTTON_QUIT_TO_DESKTOP";
        /// <summary>
        /// The LABEL keys sit among the buttons but carry a LABEL segment instead of BUTTON.
        /// MAIN_MENU_LABEL_USERNAME and LEADERBOARDS_MENU_LABEL_USERNAME differ only in their
        /// screen prefix and are independent keys.
        /// </summary>
        public const string MAIN_MENU_LABEL_USERNAME = "MAIN_MENU_LABEL_USERNAME";
        public const string MAIN_MENU_LABEL_DAY = "MAIN_MENU_LABEL_DAY";
        public const string MAIN_MENU_LABEL_EXPERIMENTAL = "MAIN_MENU_LABEL_EXPERIMENTAL";
        public const string MAIN_MENU_LABEL_SAVE_AT_SHELTER_DESC = "MAIN_MENU_LABEL_SAVE_AT_SHELTER_DESC";
        /// <summary>
        /// From here the main menu keys with a DB segment fall into groups: one ERROR_TITLE beside
        /// three ERROR_..._DESC keys, then NEW_GAME, WARNING, QUIT and QUIT_TO_DESKTOP each with a
        /// TITLE and a DESC. MAIN_MENU_DB_FILE_PERMISSIONS_DESC is the one description in this
        /// block that has no ERROR or other group word of its own.
        /// </summary>
        public const string MAIN_MENU_DB_ERROR_TITLE = "MAIN_MENU_DB_ERROR_TITLE";
        public const string MAIN_MENU_DB_ERROR_LOAD_WORLD_DESC = "MAIN_MENU_DB_ERROR_LOAD_WORLD_DESC";
        public const string MAIN_MENU_DB_ERROR_INITIALIZE_DRM_DESC = "MAIN_MENU_DB_ERROR_INITIALIZE_DRM_DESC";
        public const string MAIN_MENU_DB_ERROR_AUTHENTICATE_DESC = "MAIN_MENU_DB_ERROR_AUTHENTICATE_DESC";
        /// <summary>
        /// These two DB_BUTTON keys belong to the main menu only; neither matches any of the
        /// generic BUTTON_ values declared near the top of the class.
        /// </summary>
        public const string MAIN_MENU_DB_BUTTON_VISIT = "MAIN_MENU_DB_BUTTON_VISIT";
        public const string MAIN_MENU_DB_BUTTON_CLOSE = "MAIN_MENU_DB_BUTTON_CLOSE";
        public const string MAIN_MENU_DB_FILE_PERMISSIONS_DESC = "MAIN_MENU_DB_FILE_PERMISSIONS_DESC";
        public const string MAIN_MENU_DB_NEW_GAME_TITLE = "MAIN_MENU_DB_NEW_GAME_TITLE";
        public const string MAIN_MENU_DB_NEW_GAME_DESC = "MAIN_MENU_DB_NEW_GAME_DESC";
        public const string MAIN_MENU_DB_WARNING_TITLE = "MAIN_MENU_DB_WARNING_TITLE";
        /// <summary>
        /// The warning description carries a longer tail, NO_CONTROLLERS_ASSIGNED, after DESC, so
        /// it cannot be formed by replacing TITLE with DESC in MAIN_MENU_DB_WARNING_TITLE; the full
        /// name has to be used.
        /// </summary>
        public const string MAIN_MENU_DB_WARNING_DESC_NO_CONTROLLERS_ASSIGNED = "MAIN_MENU_DB_WARNING_DESC_NO_CONTROLLERS_ASSIGNED";
        /// <summary>
        /// QUIT and QUIT_TO_DESKTOP each get a TITLE and a DESC here. They share words with
        /// TEXT_QUIT, TEXT_QUIT_DESC and TEXT_QUIT_TO_DESKTOP from the shared block, yet every one
        /// of these is a separate string.
        /// </summary>
        public const string MAIN_MENU_DB_QUIT_TITLE = "MAIN_MENU_DB_QUIT_TITLE";
        public const string MAIN_MENU_DB_QUIT_DESC = "MAIN_MENU_DB_QUIT_DESC";
        public const string MAIN_MENU_DB_QUIT_TO_DESKTOP_TITLE = "MAIN_MENU_DB_QUIT_TO_DESKTOP_TITLE";
        public const string MAIN_MENU_DB_QUIT_TO_DESKTOP_DESC = "MAIN_MENU_DB_QUIT_TO_DESKTOP_DESC";

        //New Game Menu
        public const string NEW_GAME_MENU_LABEL_TITLE = "NEW_GAME_MENU_LABEL_TITLE";
        /// <summary>
        /// Every button name here except START and BACK reappears as a word in the NEW_GAME_MODE_
        /// keys further down, for example WILDLIFE in NEW_GAME_MODE_WILDLIFE_NORMAL and PERMADEATH
        /// in NEW_GAME_MODE_PERMADEATH_ON. Nothing in the class links a button to its values; the
        /// match exists only in the spelling.
        /// </summary>
        public const string NEW_GAME_MENU_BUTTON_WORLD = "NEW_GAME_MENU_BUTTON_WORLD";
        public const string NEW_GAME_MENU_BUTTON_MODE = "NEW_GAME_MENU_BUTTON_MODE";
        public const string NEW_GAME_MENU_BUTTON_DIFFICULTY = "NEW_GAME_MENU_BUTTON_DIFFICULTY";
        public const string NEW_GAME_MENU_BUTTON_WILDLIFE = "NEW_GAME_MENU_BUTTON_WILDLIFE";
        public const string NEW_GAME_MENU_BUTTON_GENDER = "NEW_GAME_MENU_BUTTON_GENDER";
        public const string NEW_GAME_MENU_BUTTON_PERMADEATH = "NEW_GAME_MENU_BUTTON_PERMADEATH";
        public const string NEW_GAME_MENU_BUTTON_START = "NEW_GAME_MENU_BUTTON_START";
        public const string NEW_GAME_MENU_BUTTON_BACK = "NEW_GAME_MENU_BUTTON_BACK";
        /// <summary>
        /// The new game screen has one warning TITLE and DESC pair of its own, and
        /// NEW_GAME_MENU_DB_WARNING_TITLE is a different string from MAIN_MENU_DB_WARNING_TITLE.
        /// </summary>
        public const string NEW_GAME_MENU_DB_WARNING_TITLE = "NEW_GAME_MENU_DB_WARNING_TITLE";
        public const string NEW_GAME_MENU_DB_WARNING_DESC = "NEW_GAME_MENU_DB_WARNING_DESC";

        //Options Menu
        public const string OPTIONS_MENU_LABEL_TITLE = "OPTIONS_MENU_LABEL_TITLE";
        /// <summary>
        /// The tab buttons GENERAL, GRAPHICS, AUDIO, INPUT and ABOUT each share a word with a later
        /// block prefixed OPTIONS_GENERAL_MENU_, OPTIONS_GRAPHICS_MENU_, OPTIONS_AUDIO_MENU_,
        /// OPTIONS_INPUT_MENU_ or OPTIONS_ABOUT_MENU_. The class keeps no table tying a tab key to
        /// its block.
        /// </summary>
        public const string OPTIONS_MENU_BUTTON_GENERAL = "OPTIONS_MENU_BUTTON_GENERAL";
        public const string OPTIONS_MENU_BUTTON_GRAPHICS = "OPTIONS_MENU_BUTTON_GRAPHICS";
        public const string OPTIONS_MENU_BUTTON_AUDIO = "OPTIONS_MENU_BUTTON_AUDIO";
        public const string OPTIONS_MENU_BUTTON_INPUT = "OPTIONS_MENU_BUTTON_INPUT";
        public const string OPTIONS_MENU_BUTTON_ABOUT = "OPTIONS_MENU_BUTTON_ABOUT";
        public const string OPTIONS_MENU_BUTTON_APPLY = "OPTIONS_MENU_BUTTON_APPLY";
        public const string OPTIONS_MENU_BUTTON_BACK = "OPTIONS_MENU_BUTTON_BACK";
        /// <summary>
        /// The save-changes keys share one TITLE and have two descriptions, plain DESC and
        /// EXIT_DESC; which of the two is shown is not decided anywhere in this class.
        /// </summary>
        public const string OPTIONS_MENU_DB_SAVE_CHANGES_TITLE = "OPTIONS_MENU_DB_SAVE_CHANGES_TITLE";
        public const string OPTIONS_MENU_DB_SAVE_CHANGES_DESC = "OPTIONS_MENU_DB_SAVE_CHANGES_DESC";
        public const string OPTIONS_MENU_DB_SAVE_CHANGES_EXIT_DESC = "OPTIONS_MENU_DB_SAVE_CHANGES_EXIT_DESC";

        //General Menu
        public const string OPTIONS_GENERAL_MENU_LABEL_INTERFACE = "OPTIONS_GENERAL_MENU_LABEL_INTERFACE";
        /// <summary>
        /// The order in this block is LABEL_INTERFACE followed by four BUTTON keys, LABEL_GAMEPLAY
        /// followed by four more, then LABEL_LANGUAGE with one BUTTON and a DB TITLE and DESC pair.
        /// </summary>
        public const string OPTIONS_GENERAL_MENU_BUTTON_HUD_INFORMATION = "OPTIONS_GENERAL_MENU_BUTTON_HUD_INFORMATION";
        public const string OPTIONS_GENERAL_MENU_BUTTON_CROSSHAIR = "OPTIONS_GENERAL_MENU_BUTTON_CROSSHAIR";
        public const string OPTIONS_GENERAL_MENU_BUTTON_ITEM_HIGHLIGHTING = "OPTIONS_GENERAL_MENU_BUTTON_ITEM_HIGHLIGHTING";
        /// <summary>
        /// Three of these buttons have value keys elsewhere under a QUALITY_ prefix:
        /// HUD_INFORMATION under QUALITY_HUD_INFORMATION_, TEMPERATURE_UNITS under
        /// QUALITY_TEMPERATURE_ and CAMERA_VIEW_MODE under QUALITY_CAMERA_VIEW_MODE_.
        /// TEMPERATURE_UNITS loses its UNITS word in the value keys, so those keys cannot be built
        /// by appending to the button's last words.
        /// </summary>
        public const string OPTIONS_GENERAL_MENU_BUTTON_TEMPERATURE_UNITS = "OPTIONS_GENERAL_MENU_BUTTON_TEMPERATURE_UNITS";
        public const string OPTIONS_GENERAL_MENU_LABEL_GAMEPLAY = "OPTIONS_GENERAL_MENU_LABEL_GAMEPLAY";
        public const string OPTIONS_GENERAL_MENU_BUTTON_GAMEMODE = "OPTIONS_GENERAL_MENU_BUTTON_GAMEMODE";
        public const string OPTIONS_GENERAL_MENU_BUTTON_TUTORIAL = "OPTIONS_GENERAL_MENU_BUTTON_TUTORIAL";
        public const string OPTIONS_GENERAL_MENU_BUTTON_CAMERA_VIEW_MODE = "OPTIONS_GENERAL_MENU_BUTTON_CAMERA_VIEW_MODE";
        public const string OPTIONS_GENERAL_MENU_BUTTON_OCEAN_MOTION = "OPTIONS_GENERAL_MENU_BUTTON_OCEAN_MOTION";
        /// <summary>
        /// The language group is the only group in the general menu with its own DB keys, one TITLE
        /// and one DESC.
        /// </summary>
        public const string OPTIONS_GENERAL_MENU_LABEL_LANGUAGE = "OPTIONS_GENERAL_MENU_LABEL_LANGUAGE";
        public const string OPTIONS_GENERAL_MENU_BUTTON_LANGUAGE = "OPTIONS_GENERAL_MENU_BUTTON_LANGUAGE";
        public const string OPTIONS_GENERAL_MENU_DB_LANGUAGE_TITLE = "OPTIONS_GENERAL_MENU_DB_LANGUAGE_TITLE";
        public const string OPTIONS_GENERAL_MENU_DB_LANGUAGE_DESC = "OPTIONS_GENERAL_MENU_DB_LANGUAGE_DESC";

        //Graphics Menu
        public const string OPTIONS_GRAPHICS_MENU_BUTTON_VIDEO = "OPTIONS_GRAPHICS_MENU_BUTTON_VIDEO";
        /// <summary>
        /// Graphics entries use BUTTON keys, and the three LABEL keys ENVIRONMENT, WATER and
        /// EFFECTS come later; every entry from VIDEO through BILLBOARD_DENSITY is declared before
        /// the first LABEL key.
        /// </summary>
        public const string OPTIONS_GRAPHICS_MENU_BUTTON_PRESET = "OPTIONS_GRAPHICS_MENU_BUTTON_PRESET";
        public const string OPTIONS_GRAPHICS_MENU_BUTTON_RESOLUTION = "OPTIONS_GRAPHICS_MENU_BUTTON_RESOLUTION";
        /// <summary>
        /// The values for COLOR_PROFILE are spelled QUALITY_COLOR_MODE_NATURAL and
        /// QUALITY_COLOR_MODE_VIBRANT, with MODE in place of PROFILE. PRESET, FIXED_FRAME_RATE,
        /// VERTICAL_SYNC, DRAW_DISTANCE, TEXTURES, SHADOWS and BILLBOARD_DENSITY keep the same
        /// words in their QUALITY_ value keys.
        /// </summary>
        public const string OPTIONS_GRAPHICS_MENU_BUTTON_COLOR_PROFILE = "OPTIONS_GRAPHICS_MENU_BUTTON_COLOR_PROFILE";
        public const string OPTIONS_GRAPHICS_MENU_BUTTON_FIXED_FRAME_RATE = "OPTIONS_GRAPHICS_MENU_BUTTON_FIXED_FRAME_RATE";
        public const string OPTIONS_GRAPHICS_MENU_BUTTON_VERTICAL_SYNC = "OPTIONS_GRAPHICS_MENU_BUTTON_VERTICAL_SYNC";
        public const string OPTIONS_GRAPHICS_MENU_BUTTON_FULLSCREEN = "OPTIONS_GRAPHICS_MENU_BUTTON_FULLSCREEN";
        /// <summary>
        /// RESOLUTION, FULLSCREEN and FIELD_OF_VIEW have no QUALITY_ value keys anywhere in this
        /// class, unlike most of the other graphics buttons.
        /// </summary>
        public const string OPTIONS_GRAPHICS_MENU_BUTTON_FIELD_OF_VIEW = "OPTIONS_GRAPHICS_MENU_BUTTON_FIELD_OF_VIEW";
        public const string OPTIONS_GRAPHICS_MENU_BUTTON_DRAW_DISTANCE = "OPTIONS_GRAPHICS_MENU_BUTTON_DRAW_DISTANCE";
        public const string OPTIONS_GRAPHICS_MENU_BUTTON_TEXTURES = "OPTIONS_GRAPHICS_MENU_BUTTON_TEXTURES";
        public const string OPTIONS_GRAPHICS_MENU_BUTTON_SHADOWS = "OPTIONS_GRAPHICS_MENU_BUTTON_SHADOWS";
        public const string OPTIONS_GRAPHICS_MENU_BUTTON_BILLBOARD_DENSITY = "OPTIONS_GRAPHICS_MENU_BUTTON_BILLBOARD_DENSITY";
        public const string OPTIONS_GRAPHICS_MENU_LABEL_ENVIRONMENT = "OPTIONS_GRAPHICS_MENU_LABEL_ENVIRONMENT";
        /// <summary>
        /// GRASS and VOLUMETRIC_CLOUDS have value keys under QUALITY_GRASS_ and
        /// QUALITY_VOLUMETRIC_CLOUDS_; VOLUMETRIC_CLOUDS_OCCLUSION has none, and its
        /// QUALITY_VOLUMETRIC_CLOUDS_ prefix would not reach it anyway because the value keys end
        /// in OFF, LOW, MEDIUM or HIGH.
        /// </summary>
        public const string OPTIONS_GRAPHICS_MENU_BUTTON_GRASS = "OPTIONS_GRAPHICS_MENU_BUTTON_GRASS";
        public const string OPTIONS_GRAPHICS_MENU_BUTTON_VOLUMETRIC_CLOUDS = "OPTIONS_GRAPHICS_MENU_BUTTON_VOLUMETRIC_CLOUDS";
        public const string OPTIONS_GRAPHICS_MENU_BUTTON_VOLUMETRIC_CLOUDS_OCCLUSION = "OPTIONS_GRAPHICS_MENU_BUTTON_VOLUMETRIC_CLOUDS_OCCLUSION";
        public const string OPTIONS_GRAPHICS_MENU_LABEL_WATER = "OPTIONS_GRAPHICS_MENU_LABEL_WATER";
        /// <summary>
        /// Of the three water entries only CAUSTICS has value keys, QUALITY_CAUSTICS_OFF and
        /// QUALITY_CAUSTICS_ON; WATER_QUALITY and REFLECTIONS have none in this class.
        /// </summary>
        public const string OPTIONS_GRAPHICS_MENU_BUTTON_WATER_QUALITY = "OPTIONS_GRAPHICS_MENU_BUTTON_WATER_QUALITY";
        public const string OPTIONS_GRAPHICS_MENU_BUTTON_REFLECTIONS = "OPTIONS_GRAPHICS_MENU_BUTTON_REFLECTIONS";
        public const string OPTIONS_GRAPHICS_MENU_BUTTON_CAUSTICS = "OPTIONS_GRAPHICS_MENU_BUTTON_CAUSTICS";
        public const string OPTIONS_GRAPHICS_MENU_LABEL_EFFECTS = "OPTIONS_GRAPHICS_MENU_LABEL_EFFECTS";
        /// <summary>
        /// ANTIALIASING, AMBIENT_OCCLUSION, BLOOM and MOTION_BLUR each have a QUALITY_ value set
        /// further down; LENS_EFFECTS does not.
        /// </summary>
        public const string OPTIONS_GRAPHICS_MENU_BUTTON_ANTIALIASING = "OPTIONS_GRAPHICS_MENU_BUTTON_ANTIALIASING";
        public const string OPTIONS_GRAPHICS_MENU_BUTTON_AMBIENT_OCCLUSION = "OPTIONS_GRAPHICS_MENU_BUTTON_AMBIENT_OCCLUSION";
        public const string OPTIONS_GRAPHICS_MENU_BUTTON_BLOOM = "OPTIONS_GRAPHICS_MENU_BUTTON_BLOOM";
        public const string OPTIONS_GRAPHICS_MENU_BUTTON_LENS_EFFECTS = "OPTIONS_GRAPHICS_MENU_BUTTON_LENS_EFFECTS";
        public const string OPTIONS_GRAPHICS_MENU_BUTTON_MOTION_BLUR = "OPTIONS_GRAPHICS_MENU_BUTTON_MOTION_BLUR";

        //Audio Menu
        public const string OPTIONS_AUDIO_MENU_LABEL_AUDIO = "OPTIONS_AUDIO_MENU_LABEL_AUDIO";
        /// <summary>
        /// The audio block has one LABEL key followed by six volume BUTTON keys, each ending in
        /// _VOLUME; none of them has QUALITY_ value keys.
        /// </summary>
        public const string OPTIONS_AUDIO_MENU_BUTTON_MASTER_VOLUME = "OPTIONS_AUDIO_MENU_BUTTON_MASTER_VOLUME";
        public const string OPTIONS_AUDIO_MENU_BUTTON_MUSIC_VOLUME = "OPTIONS_AUDIO_MENU_BUTTON_MUSIC_VOLUME";
        public const string OPTIONS_AUDIO_MENU_BUTTON_ENVIRONMENT_VOLUME = "OPTIONS_AUDIO_MENU_BUTTON_ENVIRONMENT_VOLUME";
        public const string OPTIONS_AUDIO_MENU_BUTTON_EFFECTS_VOLUME = "OPTIONS_AUDIO_MENU_BUTTON_EFFECTS_VOLUME";
        public const string OPTIONS_AUDIO_MENU_BUTTON_VOICE_VOLUME = "OPTIONS_AUDIO_MENU_BUTTON_VOICE_VOLUME";
        public const string OPTIONS_AUDIO_MENU_BUTTON_UI_VOLUME = "OPTIONS_AUDIO_MENU_BUTTON_UI_VOLUME";

        //About Menu
        public const string OPTIONS_ABOUT_MENU_LABEL_COPYRIGHT = "OPTIONS_ABOUT_MENU_LABEL_COPYRIGHT";
        /// <summary>
        /// The about menu has two LABEL keys and no buttons.
        /// </summary>
        public const string OPTIONS_ABOUT_MENU_LABEL_CREDITS = "OPTIONS_ABOUT_MENU_LABEL_CREDITS";

        //Input Menu
        public const string OPTIONS_INPUT_MENU_LABEL_GENERAL = "OPTIONS_INPUT_MENU_LABEL_GENERAL";
        /// <summary>
        /// The four general input buttons come first; their option values would be on and off if
        /// they use TEXT_ON and TEXT_OFF, but this class does not say so, and no dedicated value
        /// keys exist for them.
        /// </summary>
        public const string OPTIONS_INPUT_MENU_BUTTON_TOGGLE_RADIAL_MENUS = "OPTIONS_INPUT_MENU_BUTTON_TOGGLE_RADIAL_MENUS";
        public const string OPTIONS_INPUT_MENU_BUTTON_CROUCH_TOGGLE = "OPTIONS_INPUT_MENU_BUTTON_CROUCH_TOGGLE";
        public const string OPTIONS_INPUT_MENU_BUTTON_SPRINT_TOGGLE = "OPTIONS_INPUT_MENU_BUTTON_SPRINT_TOGGLE";
        public const string OPTIONS_INPUT_MENU_BUTTON_AUTO_WALK = "OPTIONS_INPUT_MENU_BUTTON_AUTO_WALK";

        /// <summary>
        /// The camera heading comes with three buttons, then the controllers heading with a single
        /// keyboard-and-mouse button; each heading is a LABEL key placed right before its entries.
        /// </summary>
        public const string OPTIONS_INPUT_MENU_LABEL_CAMERA = "OPTIONS_INPUT_MENU_LABEL_CAMERA";
        public const string OPTIONS_INPUT_MENU_BUTTON_SMOOTHNESS = "OPTIONS_INPUT_MENU_BUTTON_SMOOTHNESS";
        public const string OPTIONS_INPUT_MENU_BUTTON_SENSITIVITY = "OPTIONS_INPUT_MENU_BUTTON_SENSITIVITY";
        public const string OPTIONS_INPUT_MENU_BUTTON_INVERT_Y = "OPTIONS_INPUT_MENU_BUTTON_INVERT_Y";
        public const string OPTIONS_INPUT_MENU_LABEL_CONTROLLERS = "OPTIONS_INPUT_MENU_LABEL_CONTROLLERS";
        public const string OPTIONS_INPUT_MENU_BUTTON_KEYBOARD_MOUSE = "OPTIONS_INPUT_MENU_BUTTON_KEYBOARD_MOUSE";

        /// <summary>
        /// The controller mapping labels from MOVE through DROP_ITEM, plus JUMP below, share words
        /// with INPUT_ACTION_ keys, for example
        /// OPTIONS_INPUT_MENU_CONTROLLER_MAPPING_LABEL_DRAG_ITEM and INPUT_ACTION_DRAG_ITEM, but
        /// they are different strings and GetActionTerm never produces them.
        /// </summary>
        public const string OPTIONS_INPUT_MENU_LABEL_CONTROLLER_MAPPING = "OPTIONS_INPUT_MENU_LABEL_CONTROLLER_MAPPING";
        public const string OPTIONS_INPUT_MENU_CONTROLLER_MAPPING_LABEL_MOVE = "OPTIONS_INPUT_MENU_CONTROLLER_MAPPING_LABEL_MOVE";
        public const string OPTIONS_INPUT_MENU_CONTROLLER_MAPPING_LABEL_SPRINT = "OPTIONS_INPUT_MENU_CONTROLLER_MAPPING_LABEL_SPRINT";
        public const string OPTIONS_INPUT_MENU_CONTROLLER_MAPPING_LABEL_LOOK = "OPTIONS_INPUT_MENU_CONTROLLER_MAPPING_LABEL_LOOK";
        public const string OPTIONS_INPUT_MENU_CONTROLLER_MAPPING_LABEL_CROUCH = "OPTIONS_INPUT_MENU_CONTROLLER_MAPPING_LABEL_CROUCH";
        /// <summary>
        /// PRESS and HOTKEYS have no INPUT_ACTION_ counterpart, and PICKUP_ITEM keeps the same
        /// unbroken PICKUP spelling as INPUT_ACTION_PICKUP_ITEM.
        /// </summary>
        public const string OPTIONS_INPUT_MENU_CONTROLLER_MAPPING_LABEL_PRESS = "OPTIONS_INPUT_MENU_CONTROLLER_MAPPING_LABEL_PRESS";
        public const string OPTIONS_INPUT_MENU_CONTROLLER_MAPPING_LABEL_HOTKEYS = "OPTIONS_INPUT_MENU_CONTROLLER_MAPPING_LABEL_HOTKEYS";
        public const string OPTIONS_INPUT_MENU_CONTROLLER_MAPPING_LABEL_PAUSE_MENU = "OPTIONS_INPUT_MENU_CONTROLLER_MAPPING_LABEL_PAUSE_MENU";
        public const string OPTIONS_INPUT_MENU_CONTROLLER_MAPPING_LABEL_INVENTORY_MENU = "OPTIONS_INPUT_MENU_CONTROLLER_MAPPING_LABEL_INVENTORY_MENU";
        public const string OPTIONS_INPUT_MENU_CONTROLLER_MAPPING_LABEL_CRAFTING_MENU = "OPTIONS_INPUT_MENU_CONTROLLER_MAPPING_LABEL_CRAFTING_MENU";
        public const string OPTIONS_INPUT_MENU_CONTROLLER_MAPPING_LABEL_WATCH = "OPTIONS_INPUT_MENU_CONTROLLER_MAPPING_LABEL_WATCH";
        public const string OPTIONS_INPUT_MENU_CONTROLLER_MAPPING_LABEL_DRAG_ITEM = "OPTIONS_INPUT_MENU_CONTROLLER_MAPPING_LABEL_DRAG_ITEM";
        public const string OPTIONS_INPUT_MENU_CONTROLLER_MAPPING_LABEL_USE_ITEM = "OPTIONS_INPUT_MENU_CONTROLLER_MAPPING_LABEL_USE_ITEM";
        public const string OPTIONS_INPUT_MENU_CONTROLLER_MAPPING_LABEL_SWITCH_ITEM = "OPTIONS_INPUT_MENU_CONTROLLER_MAPPING_LABEL_SWITCH_ITEM";
        public const string OPTIONS_INPUT_MENU_CONTROLLER_MAPPING_LABEL_PICKUP_ITEM = "OPTIONS_INPUT_MENU_CONTROLLER_MAPPING_LABEL_PICKUP_ITEM";
        public const string OPTIONS_INPUT_MENU_CONTROLLER_MAPPING_LABEL_DROP_ITEM = "OPTIONS_INPUT_MENU_CONTROLLER_MAPPING_LABEL_DROP_ITEM";

        /// <summary>
        /// JUMP is declared apart from the other mapping labels after a blank line, but only its
        /// position differs; its value follows the same pattern.
        /// </summary>
        public const string OPTIONS_INPUT_MENU_CONTROLLER_MAPPING_LABEL_JUMP = "OPTIONS_INPUT_MENU_CONTROLLER_MAPPING_LABEL_JUMP";

        /// <summary>
        /// OPTIONS_INPUT_MENU_LABEL_CONTROL_MAPPING differs from
        /// OPTIONS_INPUT_MENU_LABEL_CONTROLLER_MAPPING by three letters; they are separate keys,
        /// and only the second begins the long run of CONTROLLER_MAPPING_LABEL_ keys.
        /// </summary>
        public const string OPTIONS_INPUT_MENU_LABEL_CONTROL_MAPPING = "OPTIONS_INPUT_MENU_LABEL_CONTROL_MAPPING";
        /// <summary>
        /// Only two input map categories, KEYBOARD and MOUSE, have keys here, and both sit under
        /// INPUT_MAP_CATEGORY_LABEL_, which is unrelated to the INPUT_ACTION_CATEGORY_ keys that
        /// GetActionCategoryTerm builds.
        /// </summary>
        public const string OPTIONS_INPUT_MENU_INPUT_MAP_CATEGORY_LABEL_KEYBOARD = "OPTIONS_INPUT_MENU_INPUT_MAP_CATEGORY_LABEL_KEYBOARD";
        public const string OPTIONS_INPUT_MENU_INPUT_MAP_CATEGORY_LABEL_MOUSE = "OPTIONS_INPUT_MENU_INPUT_MAP_CATEGORY_LABEL_MOUSE";
        /// <summary>
        /// The assign dialog has one TITLE and three descriptions: BUTTON_OR_AXIS,
        /// MOUSE_BUTTON_OR_AXIS and ANY_KEY. The second contains the first as its tail, so a caller
        /// matching by EndsWith would not tell them apart.
        /// </summary>
        public const string OPTIONS_INPUT_MENU_DB_ASSIGN_TITLE = "OPTIONS_INPUT_MENU_DB_ASSIGN_TITLE";
        public const string OPTIONS_INPUT_MENU_DB_ASSIGN_DESC_BUTTON_OR_AXIS = "OPTIONS_INPUT_MENU_DB_ASSIGN_DESC_BUTTON_OR_AXIS";
        public const string OPTIONS_INPUT_MENU_DB_ASSIGN_DESC_MOUSE_BUTTON_OR_AXIS = "OPTIONS_INPUT_MENU_DB_ASSIGN_DESC_MOUSE_BUTTON_OR_AXIS";
        public const string OPTIONS_INPUT_MENU_DB_ASSIGN_DESC_ANY_KEY = "OPTIONS_INPUT_MENU_DB_ASSIGN_DESC_ANY_KEY";
        /// <summary>
        /// The reassign dialog has a TITLE and DESC plus three DB_BUTTON keys. REMOVE and CANCEL
        /// here are not BUTTON_REMOVE and BUTTON_CANCEL from the shared block; each spelling is its
        /// own key.
        /// </summary>
        public const string OPTIONS_INPUT_MENU_DB_REASSIGN_TITLE = "OPTIONS_INPUT_MENU_DB_REASSIGN_TITLE";
        public const string OPTIONS_INPUT_MENU_DB_REASSIGN_DESC = "OPTIONS_INPUT_MENU_DB_REASSIGN_DESC";
        public const string OPTIONS_INPUT_MENU_DB_BUTTON_REASSIGN = "OPTIONS_INPUT_MENU_DB_BUTTON_REASSIGN";
        public const string OPTIONS_INPUT_MENU_DB_BUTTON_REMOVE = "OPTIONS_INPUT_MENU_DB_BUTTON_REMOVE";
        public const string OPTIONS_INPUT_MENU_DB_BUTTON_CANCEL = "OPTIONS_INPUT_MENU_DB_BUTTON_CANCEL";
        /// <summary>
        /// The reset dialog is a plain TITLE and DESC pair and has no buttons of its own in this
        /// class.
        /// </summary>
        public const string OPTIONS_INPUT_MENU_DB_RESET_TITLE = "OPTIONS_INPUT_MENU_DB_RESET_TITLE";
        public const string OPTIONS_INPUT_MENU_DB_RESET_DESC = "OPTIONS_INPUT_MENU_DB_RESET_DESC";
        /// <summary>
        /// ASSIGNED_PLAYER_ has exactly three values, NONE, P1 and P2; there is no P3 and no
        /// builder taking a player number. ASSIGNED_PLAYER_NONE is also a different string from the
        /// bare NONE key at the top of the class.
        /// </summary>
        public const string ASSIGNED_PLAYER_NONE = "ASSIGNED_PLAYER_NONE";
        public const string ASSIGNED_PLAYER_P1 = "ASSIGNED_PLAYER_P1";
        public const string ASSIGNED_PLAYER_P2 = "ASSIGNED_PLAYER_P2";

        /// <summary>
        /// Each of the 31 keys from here through FIRE_LIGHTING_ACTION_2 is what GetActionTerm
        /// returns for some name. For example "Move Vertical Axis" becomes "Move_Vertical_Axis",
        /// then "MOVE_VERTICAL_AXIS", then "INPUT_ACTION_MOVE_VERTICAL_AXIS". A name that turns
        /// into a string not listed here still gives a result; it just matches no constant.
        /// </summary>
        public const string INPUT_ACTION_MOVE_VERTICAL_AXIS = "INPUT_ACTION_MOVE_VERTICAL_AXIS";
        public const string INPUT_ACTION_MOVE_FORWARD = "INPUT_ACTION_MOVE_FORWARD";
        public const string INPUT_ACTION_MOVE_BACKWARD = "INPUT_ACTION_MOVE_BACKWARD";
        /// <summary>
        /// As with movement forward and backward, each AXIS key is followed by the two keys for its
        /// directions: MOVE_HORIZONTAL_AXIS, then MOVE_LEFT and MOVE_RIGHT. The same three-key
        /// layout repeats for LOOK, ROTATE_OBJECT, the three EDITOR_MOVE axes and VEHICLE_SAIL.
        /// </summary>
        public const string INPUT_ACTION_MOVE_HORIZONTAL_AXIS = "INPUT_ACTION_MOVE_HORIZONTAL_AXIS";
        public const string INPUT_ACTION_MOVE_LEFT = "INPUT_ACTION_MOVE_LEFT";
        public const string INPUT_ACTION_MOVE_RIGHT = "INPUT_ACTION_MOVE_RIGHT";
        /// <summary>
        /// The look keys use UP and DOWN for the vertical axis where the move keys use FORWARD and
        /// BACKWARD, so the direction words cannot be swapped between the two families.
        /// </summary>
        public const string INPUT_ACTION_LOOK_VERTICAL_AXIS = "INPUT_ACTION_LOOK_VERTICAL_AXIS";
        public const string INPUT_ACTION_LOOK_UP = "INPUT_ACTION_LOOK_UP";
        public const string INPUT_ACTION_LOOK_DOWN = "INPUT_ACTION_LOOK_DOWN";
        public const string INPUT_ACTION_LOOK_HORIZONTAL_AXIS = "INPUT_ACTION_LOOK_HORIZONTAL_AXIS";
        public const string INPUT_ACTION_LOOK_LEFT = "INPUT_ACTION_LOOK_LEFT";
        public const string INPUT_ACTION_LOOK_RIGHT = "INPUT_ACTION_LOOK_RIGHT";
        /// <summary>
        /// These single actions have no axis key. INPUT_ACTION_SPRINT is distinct from
        /// INPUT_ACTION_EDITOR_SPRINT below, which GetActionTerm gives only for a name starting
        /// with "Editor ".
        /// </summary>
        public const string INPUT_ACTION_JUMP = "INPUT_ACTION_JUMP";
        public const string INPUT_ACTION_CROUCH = "INPUT_ACTION_CROUCH";
        public const string INPUT_ACTION_SPRINT = "INPUT_ACTION_SPRINT";
        public const string INPUT_ACTION_USE_ITEM = "INPUT_ACTION_USE_ITEM";
        public const string INPUT_ACTION_DRAG_ITEM = "INPUT_ACTION_DRAG_ITEM";
        /// <summary>
        /// PICKUP is written as one word, so the name that maps to this key is "Pickup Item". "Pick
        /// Up Item" would become INPUT_ACTION_PICK_UP_ITEM, which is not declared here.
        /// </summary>
        public const string INPUT_ACTION_PICKUP_ITEM = "INPUT_ACTION_PICKUP_ITEM";
        public const string INPUT_ACTION_SWITCH_ITEM = "INPUT_ACTION_SWITCH_ITEM";
        public const string INPUT_ACTION_DROP_ITEM = "INPUT_ACTION_DROP_ITEM";
        public const string INPUT_ACTION_WATCH = "INPUT_ACTION_WATCH";
        public const string INPUT_ACTION_TORCH = "INPUT_ACTION_TORCH";
        public const string INPUT_ACTION_INVENTORY_MENU = "INPUT_ACTION_INVENTORY_MENU";
        public const string INPUT_ACTION_CRAFTING_MENU = "INPUT_ACTION_CRAFTING_MENU";
        /// <summary>
        /// A three-word name reaches this key the same way: "Crafting Menu Pin" becomes
        /// INPUT_ACTION_CRAFTING_MENU_PIN, and its first two words alone give
        /// INPUT_ACTION_CRAFTING_MENU, the key declared just above.
        /// </summary>
        public const string INPUT_ACTION_CRAFTING_MENU_PIN = "INPUT_ACTION_CRAFTING_MENU_PIN";
        /// <summary>
        /// ROTATE_OBJECT follows the axis layout: one AXIS key then LEFT and RIGHT. FREE_HANDS
        /// after it is a single action.
        /// </summary>
        public const string INPUT_ACTION_ROTATE_OBJECT_AXIS = "INPUT_ACTION_ROTATE_OBJECT_AXIS";
        public const string INPUT_ACTION_ROTATE_OBJECT_LEFT = "INPUT_ACTION_ROTATE_OBJECT_LEFT";
        public const string INPUT_ACTION_ROTATE_OBJECT_RIGHT = "INPUT_ACTION_ROTATE_OBJECT_RIGHT";
        public const string INPUT_ACTION_FREE_HANDS = "INPUT_ACTION_FREE_HANDS";
        /// <summary>
        /// The digit stays as written because ToUpper leaves digits alone, so "Fire Lighting Action
        /// 1" becomes INPUT_ACTION_FIRE_LIGHTING_ACTION_1. Only 1 and 2 are declared.
        /// </summary>
        public const string INPUT_ACTION_FIRE_LIGHTING_ACTION_1 = "INPUT_ACTION_FIRE_LIGHTING_ACTION_1";
        public const string INPUT_ACTION_FIRE_LIGHTING_ACTION_2 = "INPUT_ACTION_FIRE_LIGHTING_ACTION_2";

        /// <summary>
        /// Editor actions keep the INPUT_ACTION_ prefix and add EDITOR_, so their names must begin
        /// with "Editor ": "Editor Move X Axis" becomes INPUT_ACTION_EDITOR_MOVE_X_AXIS.
        /// Upper-casing also turns "x" into X, so "Editor Move x Axis" reaches the same key. The X,
        /// Y and Z axes each have their own pair of direction keys.
        /// </summary>
        public const string INPUT_ACTION_EDITOR_MOVE_X_AXIS = "INPUT_ACTION_EDITOR_MOVE_X_AXIS";
        public const string INPUT_ACTION_EDITOR_MOVE_LEFT = "INPUT_ACTION_EDITOR_MOVE_LEFT";
        public const string INPUT_ACTION_EDITOR_MOVE_RIGHT = "INPUT_ACTION_EDITOR_MOVE_RIGHT";
        public const string INPUT_ACTION_EDITOR_MOVE_Y_AXIS = "INPUT_ACTION_EDITOR_MOVE_Y_AXIS";
        public const string INPUT_ACTION_EDITOR_MOVE_UP = "INPUT_ACTION_EDITOR_MOVE_UP";
        public const string INPUT_ACTION_EDITOR_MOVE_DOWN = "INPUT_ACTION_EDITOR_MOVE_DOWN";
        public const string INPUT_ACTION_EDITOR_MOVE_Z_AXIS = "INPUT_ACTION_EDITOR_MOVE_Z_AXIS";
        public const string INPUT_ACTION_EDITOR_MOVE_FORWARD = "INPUT_ACTION_EDITOR_MOVE_FORWARD";
        public const string INPUT_ACTION_EDITOR_MOVE_BACKWARD = "INPUT_ACTION_EDITOR_MOVE_BACKWARD";
        /// <summary>
        /// The remaining editor actions have no axis. Together with the nine axis and direction
        /// keys above, the editor set has 15 keys.
        /// </summary>
        public const string INPUT_ACTION_EDITOR_DELETE = "INPUT_ACTION_EDITOR_DELETE";
        public const string INPUT_ACTION_EDITOR_CLONE = "INPUT_ACTION_EDITOR_CLONE";
        public const string INPUT_ACTION_EDITOR_ROTATE = "INPUT_ACTION_EDITOR_ROTATE";
        public const string INPUT_ACTION_EDITOR_POSITION = "INPUT_ACTION_EDITOR_POSITION";
        public const string INPUT_ACTION_EDITOR_SPRINT = "INPUT_ACTION_EDITOR_SPRINT";
        public const string INPUT_ACTION_EDITOR_FOCUS = "INPUT_ACTION_EDITOR_FOCUS";

        /// <summary>
        /// The vehicle set has five keys: ASCEND and DESCEND as single actions, then SAIL as an
        /// axis with LEFT and RIGHT, all reached through names starting with "Vehicle ".
        /// </summary>
        public const string INPUT_ACTION_VEHICLE_ASCEND = "INPUT_ACTION_VEHICLE_ASCEND";
        public const string INPUT_ACTION_VEHICLE_DESCEND = "INPUT_ACTION_VEHICLE_DESCEND";
        public const string INPUT_ACTION_VEHICLE_SAIL_AXIS = "INPUT_ACTION_VEHICLE_SAIL_AXIS";
        public const string INPUT_ACTION_VEHICLE_SAIL_LEFT = "INPUT_ACTION_VEHICLE_SAIL_LEFT";
        public const string INPUT_ACTION_VEHICLE_SAIL_RIGHT = "INPUT_ACTION_VEHICLE_SAIL_RIGHT";

        /// <summary>
        /// These six keys are what GetActionCategoryTerm returns for "Default", "Crafting Menu",
        /// "Placing", "Fire Lighting", "Vehicle" and "Map Editor". They also begin with
        /// INPUT_ACTION_, so GetActionTerm("Category Default") gives the same string as
        /// GetActionCategoryTerm("Default"); an action whose name starts with "Category " shares
        /// its key with a category.
        /// </summary>
        public const string INPUT_ACTION_CATEGORY_DEFAULT = "INPUT_ACTION_CATEGORY_DEFAULT";
        public const string INPUT_ACTION_CATEGORY_CRAFTING_MENU = "INPUT_ACTION_CATEGORY_CRAFTING_MENU";
        public const string INPUT_ACTION_CATEGORY_PLACING = "INPUT_ACTION_CATEGORY_PLACING";
        public const string INPUT_ACTION_CATEGORY_FIRE_LIGHTING = "INPUT_ACTION_CATEGORY_FIRE_LIGHTING";
        public const string INPUT_ACTION_CATEGORY_VEHICLE = "INPUT_ACTION_CATEGORY_VEHICLE";
        public const string INPUT_ACTION_CATEGORY_MAP_EDITOR = "INPUT_ACTION_CATEGORY_MAP_EDITOR";

        /// <summary>
        /// Builds an input action key from a display name: every space becomes an underscore, the
        /// whole string is upper-cased, and INPUT_ACTION_ is put in front. Only the space character
        /// is replaced; tabs, hyphens and other marks stay, so "Free-Hands" gives
        /// INPUT_ACTION_FREE-HANDS, not INPUT_ACTION_FREE_HANDS. Each space maps to one underscore,
        /// so two spaces in a row give two underscores and a leading space gives INPUT_ACTION__JUMP
        /// for " Jump".
        /// </summary>
        public static string GetActionTerm(string actionName)
        {
            // Replace runs before ToUpper, but swapping them would give the same result, since
            // spaces and underscores have no case. ToUpper with no arguments follows the current
            // culture's casing rules, which for some letters differ from invariant upper-casing. A
            // null actionName throws NullReferenceException at Replace; an empty one returns just
            // "INPUT_ACTION_", which matches no constant.
            return "INPUT_ACTION_" + actionName.Replace(" ", "_").ToUpper();
        }
        /// <summary>
        /// Applies the same steps as GetActionTerm with the INPUT_ACTION_CATEGORY_ prefix: "Fire
        /// Lighting" becomes "Fire_Lighting", then "FIRE_LIGHTING", then
        /// INPUT_ACTION_CATEGORY_FIRE_LIGHTING, one of the six category constants above.
        /// </summary>
        public static string GetActionCategoryTerm(string categoryName)
        {
            // A name already written in upper snake case passes through unchanged apart from the
            // prefix, so "VEHICLE" and "Vehicle" both give INPUT_ACTION_CATEGORY_VEHICLE. As with
            // actions, a null name throws at the Replace call.
            return "INPUT_ACTION_CATEGORY_" + categoryName.Replace(" ", "_").ToUpper();
        }

        //Leaderboards Menu
        public const string LEADERBOARDS_MENU_LABEL_TITLE = "LEADERBOARDS_MENU_LABEL_TITLE";
        /// <summary>
        /// The leaderboard LABEL keys include RANK, NAME, VALUE and USERNAME; USERNAME here is
        /// distinct from MAIN_MENU_LABEL_USERNAME.
        /// </summary>
        public const string LEADERBOARDS_MENU_LABEL_RANK = "LEADERBOARDS_MENU_LABEL_RANK";
        public const string LEADERBOARDS_MENU_LABEL_NAME = "LEADERBOARDS_MENU_LABEL_NAME";
        public const string LEADERBOARDS_MENU_LABEL_VALUE = "LEADERBOARDS_MENU_LABEL_VALUE";
        public const string LEADERBOARDS_MENU_LABEL_USERNAME = "LEADERBOARDS_MENU_LABEL_USERNAME";
        /// <summary>
        /// RETRIEVING and NO_SCORES are plain labels; the screen's only DB key is
        /// LEADERBOARDS_MENU_DB_SORRY_TITLE, which has no DESC partner in this class.
        /// </summary>
        public const string LEADERBOARDS_MENU_LABEL_RETRIEVING = "LEADERBOARDS_MENU_LABEL_RETRIEVING";
        public const string LEADERBOARDS_MENU_LABEL_NO_SCORES = "LEADERBOARDS_MENU_LABEL_NO_SCORES";
        public const string LEADERBOARDS_MENU_DB_SORRY_TITLE = "LEADERBOARDS_MENU_DB_SORRY_TITLE";
        /// <summary>
        /// These 13 BUTTON keys are the values GetLeaderboardButtonTerm can match: passing
        /// "MOST_DAYS_SURVIVED" returns LEADERBOARDS_MENU_BUTTON_MOST_DAYS_SURVIVED.
        /// QUICKEST_ESCAPE is the one name not starting with MOST_.
        /// </summary>
        public const string LEADERBOARDS_MENU_BUTTON_MOST_ANIMALS_KILLED = "LEADERBOARDS_MENU_BUTTON_MOST_ANIMALS_KILLED";
        public const string LEADERBOARDS_MENU_BUTTON_MOST_ANIMALS_TRAPPED = "LEADERBOARDS_MENU_BUTTON_MOST_ANIMALS_TRAPPED";
        public const string LEADERBOARDS_MENU_BUTTON_MOST_DAYS_SURVIVED = "LEADERBOARDS_MENU_BUTTON_MOST_DAYS_SURVIVED";
        public const string LEADERBOARDS_MENU_BUTTON_MOST_FISH_FISHED = "LEADERBOARDS_MENU_BUTTON_MOST_FISH_FISHED";
        public const string LEADERBOARDS_MENU_BUTTON_MOST_ISLANDS_CREATED = "LEADERBOARDS_MENU_BUTTON_MOST_ISLANDS_CREATED";
        public const string LEADERBOARDS_MENU_BUTTON_MOST_ISLANDS_EXPLORED = "LEADERBOARDS_MENU_BUTTON_MOST_ISLANDS_EXPLORED";
        public const string LEADERBOARDS_MENU_BUTTON_MOST_ISLANDS_HOPPED = "LEADERBOARDS_MENU_BUTTON_MOST_ISLANDS_HOPPED";
        public const string LEADERBOARDS_MENU_BUTTON_MOST_ITEMS_CRAFTED = "LEADERBOARDS_MENU_BUTTON_MOST_ITEMS_CRAFTED";
        public const string LEADERBOARDS_MENU_BUTTON_MOST_ITEMS_LOOTED = "LEADERBOARDS_MENU_BUTTON_MOST_ITEMS_LOOTED";
        public const string LEADERBOARDS_MENU_BUTTON_MOST_SHIPS_SCAVENGED = "LEADERBOARDS_MENU_BUTTON_MOST_SHIPS_SCAVENGED";
        public const string LEADERBOARDS_MENU_BUTTON_MOST_STATUS_EFFECTS = "LEADERBOARDS_MENU_BUTTON_MOST_STATUS_EFFECTS";
        public const string LEADERBOARDS_MENU_BUTTON_MOST_TIME_PLAYED = "LEADERBOARDS_MENU_BUTTON_MOST_TIME_PLAYED";
        public const string LEADERBOARDS_MENU_BUTTON_QUICKEST_ESCAPE = "LEADERBOARDS_MENU_BUTTON_QUICKEST_ESCAPE";
        /// <summary>
        /// Unlike the two input helpers, this one does no clean-up: the name is appended exactly as
        /// given, so it must already be upper case with underscores. "Most Days Survived" yields
        /// "LEADERBOARDS_MENU_BUTTON_Most Days Survived", which equals none of the constants above.
        /// </summary>
        public static string GetLeaderboardButtonTerm(string leaderboardName)
        {
            // String concatenation treats a null operand as empty, so a null leaderboardName
            // returns the bare prefix "LEADERBOARDS_MENU_BUTTON_" rather than throwing, unlike the
            // Replace calls in the input helpers.
            return "LEADERBOARDS_MENU_BUTTON_" + leaderboardName;
        }

        //Cartographer Menu
        public const string CARTOGRAPHER_MENU_BUTTON_APPLY = "CARTOGRAPHER_MENU_BUTTON_APPLY"; 
        /// <summary>
        /// The cartographer screen has its own APPLY and BACK keys, separate from BUTTON_APPLY,
        /// BUTTON_BACK and the options menu versions; four different back keys now exist across the
        /// class.
        /// </summary>
        public const string CARTOGRAPHER_MENU_BUTTON_BACK = "CARTOGRAPHER_MENU_BUTTON_BACK"; 
        public const string CARTOGRAPHER_MENU_BUTTON_CREATE_AN_ISLAND = "CARTOGRAPHER_MENU_BUTTON_CREATE_AN_ISLAND"; 
        public const string CARTOGRAPHER_MENU_BUTTON_CREATE_NEW_WORLD = "CARTOGRAPHER_MENU_BUTTON_CREATE_NEW_WORLD"; 

        /// <summary>
        /// Three LABEL keys follow, two of them long DESC-style labels rather than short titles,
        /// though they use LABEL rather than a DB segment.
        /// </summary>
        public const string CARTOGRAPHER_MENU_LABEL_SEARCH = "CARTOGRAPHER_MENU_LABEL_SEARCH"; 
        public const string CARTOGRAPHER_MENU_LABEL_DRAG_AND_DROP_DESC = "CARTOGRAPHER_MENU_LABEL_DRAG_AND_DROP_DESC"; 
        public const string CARTOGRAPHER_MENU_LABEL_SELECT_AND_PRESS_TO_REMOVE_DESC = "CARTOGRAPHER_MENU_LABEL_SELECT_AND_PRESS_TO_REMOVE_DESC"; 

        /// <summary>
        /// Cartographer dialog keys split into TITLE and DESC, but several descriptions share one
        /// title word and are spread out: the WARNING word appears in DISCARD_CHANGES_DESC,
        /// DELETE_MAP_DESC, RANDOMIZE_SEED_DESC and RANDOMIZE_DESC, and the UPDATE word in
        /// UPDATE_ZONE_DESC and UPDATE_MAP_DESC, the last of which is declared at the end of the
        /// block.
        /// </summary>
        public const string CARTOGRAPHER_MENU_DB_LOADING_TITLE = "CARTOGRAPHER_MENU_DB_LOADING_TITLE"; 
        public const string CARTOGRAPHER_MENU_DB_LOADING_WORLD_DESC = "CARTOGRAPHER_MENU_DB_LOADING_WORLD_DESC"; 
        public const string CARTOGRAPHER_MENU_DB_WARNING_TITLE = "CARTOGRAPHER_MENU_DB_WARNING_TITLE"; 
        public const string CARTOGRAPHER_MENU_DB_WARNING_DISCARD_CHANGES_DESC = "CARTOGRAPHER_MENU_DB_WARNING_DISCARD_CHANGES_DESC"; 
        public const string CARTOGRAPHER_MENU_DB_SAVING_TITLE = "CARTOGRAPHER_MENU_DB_SAVING_TITLE"; 
        public const string CARTOGRAPHER_MENU_DB_SAVING_WORLD_DESC = "CARTOGRAPHER_MENU_DB_SAVING_WORLD_DESC"; 
        public const string CARTOGRAPHER_MENU_DB_UPDATE_TITLE = "CARTOGRAPHER_MENU_DB_UPDATE_TITLE"; 
        public const string CARTOGRAPHER_MENU_DB_UPDATE_ZONE_DESC = "CARTOGRAPHER_MENU_DB_UPDATE_ZONE_DESC"; 
        /// <summary>
        /// REMOVE and REMOVING are separate groups: REMOVE has one DESC, while REMOVING has a plain
        /// DESC and a PROCEDURAL_DESC.
        /// </summary>
        public const string CARTOGRAPHER_MENU_DB_REMOVE_TITLE = "CARTOGRAPHER_MENU_DB_REMOVE_TITLE"; 
        public const string CARTOGRAPHER_MENU_DB_REMOVE_DESC = "CARTOGRAPHER_MENU_DB_REMOVE_DESC"; 
        public const string CARTOGRAPHER_MENU_DB_REMOVING_TITLE = "CARTOGRAPHER_MENU_DB_REMOVING_TITLE"; 
        public const string CARTOGRAPHER_MENU_DB_REMOVING_DESC = "CARTOGRAPHER_MENU_DB_REMOVING_DESC"; 
        public const string CARTOGRAPHER_MENU_DB_REMOVING_PROCEDURAL_DESC = "CARTOGRAPHER_MENU_DB_REMOVING_PROCEDURAL_DESC"; 
        public const string CARTOGRAPHER_MENU_DB_WARNING_DELETE_MAP_DESC = "CARTOGRAPHER_MENU_DB_WARNING_DELETE_MAP_DESC"; 
        /// <summary>
        /// The SORRY and REPLACE groups each pair one TITLE with one DESC whose tail names the
        /// case, MAP_EXISTS and MAP.
        /// </summary>
        public const string CARTOGRAPHER_MENU_DB_SORRY_TITLE = "CARTOGRAPHER_MENU_DB_SORRY_TITLE"; 
        public const string CARTOGRAPHER_MENU_DB_SORRY_MAP_EXISTS_DESC = "CARTOGRAPHER_MENU_DB_SORRY_MAP_EXISTS_DESC"; 
        public const string CARTOGRAPHER_MENU_DB_REPLACE_TITLE = "CARTOGRAPHER_MENU_DB_REPLACE_TITLE"; 
        public const string CARTOGRAPHER_MENU_DB_REPLACE_MAP_DESC = "CARTOGRAPHER_MENU_DB_REPLACE_MAP_DESC"; 
        /// <summary>
        /// The error group has one TITLE and three DESC keys for loading maps, loading a world and
        /// saving a world; LOADING_MAPS and LOADING_WORLD differ in their last word only.
        /// </summary>
        public const string CARTOGRAPHER_MENU_DB_ERROR_TITLE = "CARTOGRAPHER_MENU_DB_ERROR_TITLE"; 
        public const string CARTOGRAPHER_MENU_DB_ERROR_LOADING_MAPS_DESC = "CARTOGRAPHER_MENU_DB_ERROR_LOADING_MAPS_DESC"; 
        public const string CARTOGRAPHER_MENU_DB_ERROR_LOADING_WORLD_DESC = "CARTOGRAPHER_MENU_DB_ERROR_LOADING_WORLD_DESC"; 
        public const string CARTOGRAPHER_MENU_DB_ERROR_SAVING_WORLD_DESC = "CARTOGRAPHER_MENU_DB_ERROR_SAVING_WORLD_DESC"; 
        /// <summary>
        /// CREATE_NEW_WORLD and CREATING are two groups with their own TITLE and DESC each, and
        /// CARTOGRAPHER_MENU_DB_CREATE_NEW_WORLD_TITLE is a different string from the button key
        /// CARTOGRAPHER_MENU_BUTTON_CREATE_NEW_WORLD.
        /// </summary>
        public const string CARTOGRAPHER_MENU_DB_CREATE_NEW_WORLD_TITLE = "CARTOGRAPHER_MENU_DB_CREATE_NEW_WORLD_TITLE"; 
        public const string CARTOGRAPHER_MENU_DB_CREATE_NEW_WORLD_DESC = "CARTOGRAPHER_MENU_DB_CREATE_NEW_WORLD_DESC"; 
        public const string CARTOGRAPHER_MENU_DB_CREATING_TITLE = "CARTOGRAPHER_MENU_DB_CREATING_TITLE"; 
        public const string CARTOGRAPHER_MENU_DB_CREATING_DESC = "CARTOGRAPHER_MENU_DB_CREATING_DESC"; 
        /// <summary>
        /// RANDOMIZE_SEED_DESC and RANDOMIZE_DESC differ only by the SEED word, and neither stands
        /// in for the other here.
        /// </summary>
        public const string CARTOGRAPHER_MENU_DB_WARNING_RANDOMIZE_SEED_DESC = "CARTOGRAPHER_MENU_DB_WARNING_RANDOMIZE_SEED_DESC"; 
        public const string CARTOGRAPHER_MENU_DB_WARNING_RANDOMIZE_DESC = "CARTOGRAPHER_MENU_DB_WARNING_RANDOMIZE_DESC"; 
        public const string CARTOGRAPHER_MENU_DB_UPDATE_MAP_DESC = "CARTOGRAPHER_MENU_DB_UPDATE_MAP_DESC"; 

        /// <summary>
        /// The tooltip keys use the CARTOGRAPHER_MAP_ prefix rather than CARTOGRAPHER_MENU_, so a
        /// prefix search for the menu keys does not find them.
        /// </summary>
        public const string CARTOGRAPHER_MAP_TOOLTIP_LABEL_AUTHOR = "CARTOGRAPHER_MAP_TOOLTIP_LABEL_AUTHOR"; 
        public const string CARTOGRAPHER_MAP_TOOLTIP_LABEL_DESCRIPTION = "CARTOGRAPHER_MAP_TOOLTIP_LABEL_DESCRIPTION"; 
        public const string CARTOGRAPHER_MAP_TOOLTIP_LABEL_VERSION = "CARTOGRAPHER_MAP_TOOLTIP_LABEL_VERSION"; 
        public const string CARTOGRAPHER_MAP_TOOLTIP_LABEL_STATUS = "CARTOGRAPHER_MAP_TOOLTIP_LABEL_STATUS"; 

        /// <summary>
        /// Map name prefixes run from 1 to 8 without gaps, as the only numbered series with that
        /// length here; an index of 0 or 9 has no key.
        /// </summary>
        public const string MAP_NAME_PREFIX_1 = "MAP_NAME_PREFIX_1"; 
        public const string MAP_NAME_PREFIX_2 = "MAP_NAME_PREFIX_2"; 
        public const string MAP_NAME_PREFIX_3 = "MAP_NAME_PREFIX_3"; 
        public const string MAP_NAME_PREFIX_4 = "MAP_NAME_PREFIX_4"; 
        public const string MAP_NAME_PREFIX_5 = "MAP_NAME_PREFIX_5"; 
        public const string MAP_NAME_PREFIX_6 = "MAP_NAME_PREFIX_6"; 
        public const string MAP_NAME_PREFIX_7 = "MAP_NAME_PREFIX_7"; 
        public const string MAP_NAME_PREFIX_8 = "MAP_NAME_PREFIX_8"; 

        /// <summary>
        /// Map name stems run from 1 to 10 without gaps, two more than the prefixes.
        /// </summary>
        public const string MAP_NAME_STEM_1 = "MAP_NAME_STEM_1"; 
        public const string MAP_NAME_STEM_2 = "MAP_NAME_STEM_2"; 
        public const string MAP_NAME_STEM_3 = "MAP_NAME_STEM_3"; 
        public const string MAP_NAME_STEM_4 = "MAP_NAME_STEM_4"; 
        public const string MAP_NAME_STEM_5 = "MAP_NAME_STEM_5"; 
        public const string MAP_NAME_STEM_6 = "MAP_NAME_STEM_6"; 
        public const string MAP_NAME_STEM_7 = "MAP_NAME_STEM_7"; 
        public const string MAP_NAME_STEM_8 = "MAP_NAME_STEM_8"; 
        public const string MAP_NAME_STEM_9 = "MAP_NAME_STEM_9"; 
        public const string MAP_NAME_STEM_10 = "MAP_NAME_STEM_10"; 

        /// <summary>
        /// Map name suffixes run from 1 to 6 without gaps, so the three series have 8, 10 and 6
        /// members and an index valid in one may be missing from another.
        /// </summary>
        public const string MAP_NAME_SUFFIX_1 = "MAP_NAME_SUFFIX_1"; 
        public const string MAP_NAME_SUFFIX_2 = "MAP_NAME_SUFFIX_2"; 
        public const string MAP_NAME_SUFFIX_3 = "MAP_NAME_SUFFIX_3"; 
        public const string MAP_NAME_SUFFIX_4 = "MAP_NAME_SUFFIX_4"; 
        public const string MAP_NAME_SUFFIX_5 = "MAP_NAME_SUFFIX_5"; 
        public const string MAP_NAME_SUFFIX_6 = "MAP_NAME_SUFFIX_6"; 

        /// <summary>
        /// Three map status keys exist; each is a full key, not a fragment to be joined with
        /// another.
        /// </summary>
        public const string MAP_STATUS_CURRENT = "MAP_STATUS_CURRENT"; 
        public const string MAP_STATUS_OLDER = "MAP_STATUS_OLDER"; 
        public const string MAP_STATUS_UNAVAILABLE = "MAP_STATUS_UNAVAILABLE"; 

        /// <summary>
        /// This is the only MAP_DESC_ key in the class.
        /// </summary>
        public const string MAP_DESC_PROCEDURAL = "MAP_DESC_PROCEDURAL"; 

        //Map Manager
        public const string MAP_MSG_MAP_DIR_NOT_FOUND = "MAP_MSG_MAP_DIR_NOT_FOUND"; 
        /// <summary>
        /// MAP_MSG_ERROR_LOADING_LOCAL_MAP and MAP_MSG_ERROR_LOADING_LOCAL_MAPS differ only by a
        /// final S, and each of DEFAULT_MAP and LOCAL_MAP has a longer FILES_NOT_FOUND form; all
        /// are separate keys.
        /// </summary>
        public const string MAP_MSG_ERROR_LOADING_DEFAULT_MAP = "MAP_MSG_ERROR_LOADING_DEFAULT_MAP"; 
        public const string MAP_MSG_ERROR_LOADING_DEFAULT_MAP_FILES_NOT_FOUND = "MAP_MSG_ERROR_LOADING_DEFAULT_MAP_FILES_NOT_FOUND"; 
        public const string MAP_MSG_ERROR_LOADING_MISSION_MAPS = "MAP_MSG_ERROR_LOADING_MISSION_MAPS"; 
        public const string MAP_MSG_ERROR_LOADING_LOCAL_MAP = "MAP_MSG_ERROR_LOADING_LOCAL_MAP"; 
        public const string MAP_MSG_ERROR_LOADING_LOCAL_MAP_FILES_NOT_FOUND = "MAP_MSG_ERROR_LOADING_LOCAL_MAP_FILES_NOT_FOUND"; 
        public const string MAP_MSG_ERROR_LOADING_LOCAL_MAPS = "MAP_MSG_ERROR_LOADING_LOCAL_MAPS"; 

        //World Saver
        public const string WORLD_MSG_SUCCESS = "WORLD_MSG_SUCCESS"; 
        /// <summary>
        /// WORLD_MSG_SUCCESS is the only key in this block whose name carries no ERROR, MISSING,
        /// NOT_FOUND, EMPTY or EXCEPTION word.
        /// </summary>
        public const string WORLD_MSG_WORLD_DIR_NOT_FOUND = "WORLD_MSG_WORLD_DIR_NOT_FOUND"; 
        public const string WORLD_MSG_SEED_FILE_MISSING = "WORLD_MSG_SEED_FILE_MISSING"; 
        public const string WORLD_MSG_EMPTY_WORLD_FOLDER = "WORLD_MSG_EMPTY_WORLD_FOLDER"; 
        public const string WORLD_MSG_MISSING_MAP_FOLDER = "WORLD_MSG_MISSING_MAP_FOLDER"; 
        public const string WORLD_MSG_MISSING_WORLD_FOLDER = "WORLD_MSG_MISSING_WORLD_FOLDER"; 
        /// <summary>
        /// SAVING_WORLD_SEED contains SAVING_WORLD as its leading part, just as
        /// ERROR_LOADING_WORLD_SEED and ERROR_LOADING_WORLD_MAPS share ERROR_LOADING_WORLD, so
        /// exact matching is needed to keep them apart.
        /// </summary>
        public const string WORLD_MSG_ERROR_SAVING_WORLD_SEED = "WORLD_MSG_ERROR_SAVING_WORLD_SEED"; 
        public const string WORLD_MSG_ERROR_SAVING_WORLD = "WORLD_MSG_ERROR_SAVING_WORLD"; 
        public const string WORLD_MSG_ERROR_VALIDATING_WORLD_STRUCTURE = "WORLD_MSG_ERROR_VALIDATING_WORLD_STRUCTURE"; 
        public const string WORLD_MSG_ERROR_LOADING_WORLD_SEED = "WORLD_MSG_ERROR_LOADING_WORLD_SEED"; 
        public const string WORLD_MSG_MAP_VERSION_EXCEPTION = "WORLD_MSG_MAP_VERSION_EXCEPTION"; 
        public const string WORLD_MSG_ERROR_LOADING_MAP = "WORLD_MSG_ERROR_LOADING_MAP"; 
        public const string WORLD_MSG_ERROR_LOADING_WORLD_MAPS = "WORLD_MSG_ERROR_LOADING_WORLD_MAPS"; 

        //Map Editor
        public const string MAP_EDITOR_DB_NO_SELECTION_TITLE = "MAP_EDITOR_DB_NO_SELECTION_TITLE"; 
        /// <summary>
        /// Map editor dialog keys come in TITLE and DESC pairs, except
        /// MAP_EDITOR_DB_GENERATE_ISLAND_TITLE, which has no DESC in this class.
        /// </summary>
        public const string MAP_EDITOR_DB_NO_SELECTION_DESC = "MAP_EDITOR_DB_NO_SELECTION_DESC"; 
        public const string MAP_EDITOR_DB_GENERATE_HEIGHTMAP_TITLE = "MAP_EDITOR_DB_GENERATE_HEIGHTMAP_TITLE"; 
        public const string MAP_EDITOR_DB_GENERATE_HEIGHTMAP_DESC = "MAP_EDITOR_DB_GENERATE_HEIGHTMAP_DESC"; 
        public const string MAP_EDITOR_DB_GENERATE_ISLAND_TITLE = "MAP_EDITOR_DB_GENERATE_ISLAND_TITLE"; 
        public const string MAP_EDITOR_DB_SMOOTH_TERRAIN_TITLE = "MAP_EDITOR_DB_SMOOTH_TERRAIN_TITLE"; 
        public const string MAP_EDITOR_DB_SMOOTH_TERRAIN_DESC = "MAP_EDITOR_DB_SMOOTH_TERRAIN_DESC"; 
        public const string MAP_EDITOR_DB_DELETE_OBJECT_TITLE = "MAP_EDITOR_DB_DELETE_OBJECT_TITLE"; 
        public const string MAP_EDITOR_DB_DELETE_OBJECT_DESC = "MAP_EDITOR_DB_DELETE_OBJECT_DESC"; 
        /// <summary>
        /// The quit pair uses MAP_EDITOR_MENU_DB_ rather than MAP_EDITOR_DB_, and the save keys
        /// below use MAP_EDITOR_SAVE_MENU_DB_, so the editor's dialog keys sit under three
        /// different prefixes.
        /// </summary>
        public const string MAP_EDITOR_MENU_DB_QUIT_TITLE = "MAP_EDITOR_MENU_DB_QUIT_TITLE"; 
        public const string MAP_EDITOR_MENU_DB_QUIT_DESC = "MAP_EDITOR_MENU_DB_QUIT_DESC"; 
        /// <summary>
        /// The save menu has one ERROR TITLE with one DESC, a SAVE TITLE with four DESC variants
        /// (NAME, DESCRIPTION, RESERVED and EXISTING), and a SORRY TITLE with no DESC.
        /// </summary>
        public const string MAP_EDITOR_SAVE_MENU_DB_ERROR_TITLE = "MAP_EDITOR_SAVE_MENU_DB_ERROR_TITLE"; 
        public const string MAP_EDITOR_SAVE_MENU_DB_ERROR_SAVING_MAP_DESC = "MAP_EDITOR_SAVE_MENU_DB_ERROR_SAVING_MAP_DESC"; 
        public const string MAP_EDITOR_SAVE_MENU_DB_SAVE_TITLE = "MAP_EDITOR_SAVE_MENU_DB_SAVE_TITLE"; 
        public const string MAP_EDITOR_SAVE_MENU_DB_SAVE_NAME_DESC = "MAP_EDITOR_SAVE_MENU_DB_SAVE_NAME_DESC"; 
        public const string MAP_EDITOR_SAVE_MENU_DB_SAVE_DESCRIPTION_DESC = "MAP_EDITOR_SAVE_MENU_DB_SAVE_DESCRIPTION_DESC"; 
        public const string MAP_EDITOR_SAVE_MENU_DB_SAVE_RESERVED_DESC = "MAP_EDITOR_SAVE_MENU_DB_SAVE_RESERVED_DESC"; 
        public const string MAP_EDITOR_SAVE_MENU_DB_SAVE_EXISTING_DESC = "MAP_EDITOR_SAVE_MENU_DB_SAVE_EXISTING_DESC"; 
        public const string MAP_EDITOR_SAVE_MENU_DB_SORRY_TITLE = "MAP_EDITOR_SAVE_MENU_DB_SORRY_TITLE"; 

        //Graphic Options
        public const string QUALITY_HUD_INFORMATION_OFF = "QUALITY_HUD_INFORMATION_OFF";
        /// <summary>
        /// The HUD information values are OFF and ITEM_NAMES; QUALITY_HUD_INFORMATION_OFF is a
        /// separate string from TEXT_OFF.
        /// </summary>
        public const string QUALITY_HUD_INFORMATION_ITEM_NAMES = "QUALITY_HUD_INFORMATION_ITEM_NAMES";

        /// <summary>
        /// The temperature values drop the UNITS word used in the button key
        /// OPTIONS_GENERAL_MENU_BUTTON_TEMPERATURE_UNITS.
        /// </summary>
        public const string QUALITY_TEMPERATURE_FAHRENHEIT = "QUALITY_TEMPERATURE_FAHRENHEIT";
        public const string QUALITY_TEMPERATURE_CELSIUS = "QUALITY_TEMPERATURE_CELSIUS";

        /// <summary>
        /// The camera view values keep the full VIEW_MODE wording of their button.
        /// </summary>
        public const string QUALITY_CAMERA_VIEW_MODE_FIRST_PERSON = "QUALITY_CAMERA_VIEW_MODE_FIRST_PERSON";
        public const string QUALITY_CAMERA_VIEW_MODE_THIRD_PERSON = "QUALITY_CAMERA_VIEW_MODE_THIRD_PERSON";

        /// <summary>
        /// Six presets are declared. LAPTOP, LOW, MEDIUM, HIGH and ULTRA share their last word with
        /// TEXT_LAPTOP through TEXT_ULTRA in the shared block but are distinct strings; CUSTOM has
        /// no shared counterpart.
        /// </summary>
        public const string QUALITY_PRESET_LAPTOP = "QUALITY_PRESET_LAPTOP";
        public const string QUALITY_PRESET_LOW = "QUALITY_PRESET_LOW";
        public const string QUALITY_PRESET_MEDIUM = "QUALITY_PRESET_MEDIUM";
        public const string QUALITY_PRESET_HIGH = "QUALITY_PRESET_HIGH";
        public const string QUALITY_PRESET_ULTRA = "QUALITY_PRESET_ULTRA";
        public const string QUALITY_PRESET_CUSTOM = "QUALITY_PRESET_CUSTOM";

        /// <summary>
        /// This block splits into six groups by the two words after QUALITY_: OFF_ON with two keys,
        /// OFF_HIGH with four, OFF_ULTRA with five, LOW_HIGH with three, LOW_ULTRA with four and
        /// LAPTOP_ULTRA with five. The names are kept as written, and nothing here ties a group to
        /// any option.
        /// </summary>
        public const string QUALITY_OFF_ON_ON = "QUALITY_OFF_ON_ON";
        public const string QUALITY_OFF_ON_OFF = "QUALITY_OFF_ON_OFF";
        public const string QUALITY_OFF_HIGH_OFF = "QUALITY_OFF_HIGH_OFF";
        public const string QUALITY_OFF_HIGH_LOW = "QUALITY_OFF_HIGH_LOW";
        public const string QUALITY_OFF_HIGH_MEDIUM = "QUALITY_OFF_HIGH_MEDIUM";
        public const string QUALITY_OFF_HIGH_HIGH = "QUALITY_OFF_HIGH_HIGH";
        public const string QUALITY_OFF_ULTRA_OFF = "QUALITY_OFF_ULTRA_OFF";
        public const string QUALITY_OFF_ULTRA_LOW = "QUALITY_OFF_ULTRA_LOW";
        public const string QUALITY_OFF_ULTRA_MEDIUM = "QUALITY_OFF_ULTRA_MEDIUM";
        public const string QUALITY_OFF_ULTRA_HIGH = "QUALITY_OFF_ULTRA_HIGH";
        public const string QUALITY_OFF_ULTRA_ULTRA = "QUALITY_OFF_ULTRA_ULTRA";
        public const string QUALITY_LOW_HIGH_LOW = "QUALITY_LOW_HIGH_LOW";
        public const string QUALITY_LOW_HIGH_MEDIUM = "QUALITY_LOW_HIGH_MEDIUM";
        public const string QUALITY_LOW_HIGH_HIGH = "QUALITY_LOW_HIGH_HIGH";
        public const string QUALITY_LOW_ULTRA_LOW = "QUALITY_LOW_ULTRA_LOW";
        public const string QUALITY_LOW_ULTRA_MEDIUM = "QUALITY_LOW_ULTRA_MEDIUM";
        public const string QUALITY_LOW_ULTRA_HIGH = "QUALITY_LOW_ULTRA_HIGH";
        public const string QUALITY_LOW_ULTRA_ULTRA = "QUALITY_LOW_ULTRA_ULTRA";
        /// <summary>
        /// The LAPTOP_ULTRA group is the only one whose members include LAPTOP; the other groups
        /// end their keys in OFF, ON, LOW, MEDIUM, HIGH or ULTRA.
        /// </summary>
        public const string QUALITY_LAPTOP_ULTRA_LAPTOP = "QUALITY_LAPTOP_ULTRA_LAPTOP";
        public const string QUALITY_LAPTOP_ULTRA_LOW = "QUALITY_LAPTOP_ULTRA_LOW";
        public const string QUALITY_LAPTOP_ULTRA_MEDIUM = "QUALITY_LAPTOP_ULTRA_MEDIUM";
        public const string QUALITY_LAPTOP_ULTRA_HIGH = "QUALITY_LAPTOP_ULTRA_HIGH";
        public const string QUALITY_LAPTOP_ULTRA_ULTRA = "QUALITY_LAPTOP_ULTRA_ULTRA";

        /// <summary>
        /// The frame rate keys are OFF plus 30 through 120 in steps of 10, eleven keys in all, with
        /// the number written before _FPS. A rate between the steps, such as 45, has no key.
        /// </summary>
        public const string QUALITY_FIXED_FRAME_RATE_OFF = "QUALITY_FIXED_FRAME_RATE_OFF";
        public const string QUALITY_FIXED_FRAME_RATE_30_FPS = "QUALITY_FIXED_FRAME_RATE_30_FPS";
        public const string QUALITY_FIXED_FRAME_RATE_40_FPS = "QUALITY_FIXED_FRAME_RATE_40_FPS";
        public const string QUALITY_FIXED_FRAME_RATE_50_FPS = "QUALITY_FIXED_FRAME_RATE_50_FPS";
        public const string QUALITY_FIXED_FRAME_RATE_60_FPS = "QUALITY_FIXED_FRAME_RATE_60_FPS";
        public const string QUALITY_FIXED_FRAME_RATE_70_FPS = "QUALITY_FIXED_FRAME_RATE_70_FPS";
        public const string QUALITY_FIXED_FRAME_RATE_80_FPS = "QUALITY_FIXED_FRAME_RATE_80_FPS";
        public const string QUALITY_FIXED_FRAME_RATE_90_FPS = "QUALITY_FIXED_FRAME_RATE_90_FPS";
        public const string QUALITY_FIXED_FRAME_RATE_100_FPS = "QUALITY_FIXED_FRAME_RATE_100_FPS";
        public const string QUALITY_FIXED_FRAME_RATE_110_FPS = "QUALITY_FIXED_FRAME_RATE_110_FPS";
        public const string QUALITY_FIXED_FRAME_RATE_120_FPS = "QUALITY_FIXED_FRAME_RATE_120_FPS";

        /// <summary>
        /// Here, and for each option block through motion blur, every value key has a twin formed
        /// by appending _DESC, as QUALITY_VERTICAL_SYNC_1_FRAME gives
        /// QUALITY_VERTICAL_SYNC_1_FRAME_DESC. The presets, the three-word groups, frame rate, HUD,
        /// temperature, camera and color keys have no such twins.
        /// </summary>
        public const string QUALITY_VERTICAL_SYNC_OFF = "QUALITY_VERTICAL_SYNC_OFF";
        public const string QUALITY_VERTICAL_SYNC_OFF_DESC = "QUALITY_VERTICAL_SYNC_OFF_DESC";
        public const string QUALITY_VERTICAL_SYNC_1_FRAME = "QUALITY_VERTICAL_SYNC_1_FRAME";
        public const string QUALITY_VERTICAL_SYNC_1_FRAME_DESC = "QUALITY_VERTICAL_SYNC_1_FRAME_DESC";
        public const string QUALITY_VERTICAL_SYNC_2_FRAME = "QUALITY_VERTICAL_SYNC_2_FRAME";
        public const string QUALITY_VERTICAL_SYNC_2_FRAME_DESC = "QUALITY_VERTICAL_SYNC_2_FRAME_DESC";

        /// <summary>
        /// The color mode values have no DESC keys, unlike the blocks that follow them.
        /// </summary>
        public const string QUALITY_COLOR_MODE_NATURAL = "QUALITY_COLOR_MODE_NATURAL";
        public const string QUALITY_COLOR_MODE_VIBRANT = "QUALITY_COLOR_MODE_VIBRANT";

        /// <summary>
        /// Draw distance has three levels, NEAR, FAR and VERY_FAR, each with a DESC; VERY_FAR
        /// contains FAR as its tail, so suffix matching cannot tell them apart.
        /// </summary>
        public const string QUALITY_DRAW_DISTANCE_NEAR = "QUALITY_DRAW_DISTANCE_NEAR";
        public const string QUALITY_DRAW_DISTANCE_NEAR_DESC = "QUALITY_DRAW_DISTANCE_NEAR_DESC";
        public const string QUALITY_DRAW_DISTANCE_FAR = "QUALITY_DRAW_DISTANCE_FAR";
        public const string QUALITY_DRAW_DISTANCE_FAR_DESC = "QUALITY_DRAW_DISTANCE_FAR_DESC";
        public const string QUALITY_DRAW_DISTANCE_VERY_FAR = "QUALITY_DRAW_DISTANCE_VERY_FAR";
        public const string QUALITY_DRAW_DISTANCE_VERY_FAR_DESC = "QUALITY_DRAW_DISTANCE_VERY_FAR_DESC";

        /// <summary>
        /// Textures have four levels from LOW to ULTRA and no OFF value.
        /// </summary>
        public const string QUALITY_TEXTURES_LOW = "QUALITY_TEXTURES_LOW";
        public const string QUALITY_TEXTURES_LOW_DESC = "QUALITY_TEXTURES_LOW_DESC";
        public const string QUALITY_TEXTURES_MEDIUM = "QUALITY_TEXTURES_MEDIUM";
        public const string QUALITY_TEXTURES_MEDIUM_DESC = "QUALITY_TEXTURES_MEDIUM_DESC";
        public const string QUALITY_TEXTURES_HIGH = "QUALITY_TEXTURES_HIGH";
        public const string QUALITY_TEXTURES_HIGH_DESC = "QUALITY_TEXTURES_HIGH_DESC";
        public const string QUALITY_TEXTURES_ULTRA = "QUALITY_TEXTURES_ULTRA";
        public const string QUALITY_TEXTURES_ULTRA_DESC = "QUALITY_TEXTURES_ULTRA_DESC";

        /// <summary>
        /// Shadows have five levels, OFF through ULTRA, the widest range among the option blocks
        /// with DESC twins.
        /// </summary>
        public const string QUALITY_SHADOWS_OFF = "QUALITY_SHADOWS_OFF";
        public const string QUALITY_SHADOWS_OFF_DESC = "QUALITY_SHADOWS_OFF_DESC";
        public const string QUALITY_SHADOWS_LOW = "QUALITY_SHADOWS_LOW";
        public const string QUALITY_SHADOWS_LOW_DESC = "QUALITY_SHADOWS_LOW_DESC";
        public const string QUALITY_SHADOWS_MEDIUM = "QUALITY_SHADOWS_MEDIUM";
        public const string QUALITY_SHADOWS_MEDIUM_DESC = "QUALITY_SHADOWS_MEDIUM_DESC";
        public const string QUALITY_SHADOWS_HIGH = "QUALITY_SHADOWS_HIGH";
        public const string QUALITY_SHADOWS_HIGH_DESC = "QUALITY_SHADOWS_HIGH_DESC";
        public const string QUALITY_SHADOWS_ULTRA = "QUALITY_SHADOWS_ULTRA";
        public const string QUALITY_SHADOWS_ULTRA_DESC = "QUALITY_SHADOWS_ULTRA_DESC";

        /// <summary>
        /// Billboard density has three levels, LOW, MEDIUM and HIGH, and no OFF.
        /// </summary>
        public const string QUALITY_BILLBOARD_DENSITY_LOW = "QUALITY_BILLBOARD_DENSITY_LOW";
        public const string QUALITY_BILLBOARD_DENSITY_LOW_DESC = "QUALITY_BILLBOARD_DENSITY_LOW_DESC";
        public const string QUALITY_BILLBOARD_DENSITY_MEDIUM = "QUALITY_BILLBOARD_DENSITY_MEDIUM";
        public const string QUALITY_BILLBOARD_DENSITY_MEDIUM_DESC = "QUALITY_BILLBOARD_DENSITY_MEDIUM_DESC";
        public const string QUALITY_BILLBOARD_DENSITY_HIGH = "QUALITY_BILLBOARD_DENSITY_HIGH";
        public const string QUALITY_BILLBOARD_DENSITY_HIGH_DESC = "QUALITY_BILLBOARD_DENSITY_HIGH_DESC";

        /// <summary>
        /// Grass has only OFF and ON, each with a DESC.
        /// </summary>
        public const string QUALITY_GRASS_OFF = "QUALITY_GRASS_OFF";
        public const string QUALITY_GRASS_OFF_DESC = "QUALITY_GRASS_OFF_DESC";
        public const string QUALITY_GRASS_ON = "QUALITY_GRASS_ON";
        public const string QUALITY_GRASS_ON_DESC = "QUALITY_GRASS_ON_DESC";

        /// <summary>
        /// Volumetric clouds run from OFF to HIGH with no ULTRA, unlike shadows and textures.
        /// </summary>
        public const string QUALITY_VOLUMETRIC_CLOUDS_OFF = "QUALITY_VOLUMETRIC_CLOUDS_OFF";
        public const string QUALITY_VOLUMETRIC_CLOUDS_OFF_DESC = "QUALITY_VOLUMETRIC_CLOUDS_OFF_DESC";
        public const string QUALITY_VOLUMETRIC_CLOUDS_LOW = "QUALITY_VOLUMETRIC_CLOUDS_LOW";
        public const string QUALITY_VOLUMETRIC_CLOUDS_LOW_DESC = "QUALITY_VOLUMETRIC_CLOUDS_LOW_DESC";
        public const string QUALITY_VOLUMETRIC_CLOUDS_MEDIUM = "QUALITY_VOLUMETRIC_CLOUDS_MEDIUM";
        public const string QUALITY_VOLUMETRIC_CLOUDS_MEDIUM_DESC = "QUALITY_VOLUMETRIC_CLOUDS_MEDIUM_DESC";
        public const string QUALITY_VOLUMETRIC_CLOUDS_HIGH = "QUALITY_VOLUMETRIC_CLOUDS_HIGH";
        public const string QUALITY_VOLUMETRIC_CLOUDS_HIGH_DESC = "QUALITY_VOLUMETRIC_CLOUDS_HIGH_DESC";

        /// <summary>
        /// Caustics have OFF and ON only; there is no key for a level between them.
        /// </summary>
        public const string QUALITY_CAUSTICS_OFF = "QUALITY_CAUSTICS_OFF";
        public const string QUALITY_CAUSTICS_OFF_DESC = "QUALITY_CAUSTICS_OFF_DESC";
        public const string QUALITY_CAUSTICS_ON = "QUALITY_CAUSTICS_ON";
        public const string QUALITY_CAUSTICS_ON_DESC = "QUALITY_CAUSTICS_ON_DESC";

        /// <summary>
        /// Ambient occlusion runs from OFF to HIGH, the same four levels as volumetric clouds.
        /// </summary>
        public const string QUALITY_AMBIENT_OCCLUSION_OFF = "QUALITY_AMBIENT_OCCLUSION_OFF";
        public const string QUALITY_AMBIENT_OCCLUSION_OFF_DESC = "QUALITY_AMBIENT_OCCLUSION_OFF_DESC";
        public const string QUALITY_AMBIENT_OCCLUSION_LOW = "QUALITY_AMBIENT_OCCLUSION_LOW";
        public const string QUALITY_AMBIENT_OCCLUSION_LOW_DESC = "QUALITY_AMBIENT_OCCLUSION_LOW_DESC";
        public const string QUALITY_AMBIENT_OCCLUSION_MEDIUM = "QUALITY_AMBIENT_OCCLUSION_MEDIUM";
        public const string QUALITY_AMBIENT_OCCLUSION_MEDIUM_DESC = "QUALITY_AMBIENT_OCCLUSION_MEDIUM_DESC";
        public const string QUALITY_AMBIENT_OCCLUSION_HIGH = "QUALITY_AMBIENT_OCCLUSION_HIGH";
        public const string QUALITY_AMBIENT_OCCLUSION_HIGH_DESC = "QUALITY_AMBIENT_OCCLUSION_HIGH_DESC";

        /// <summary>
        /// Antialiasing values are named methods rather than levels: OFF, FXAA, SMAA and TXAA, each
        /// with a DESC.
        /// </summary>
        public const string QUALITY_ANTIALIASING_OFF = "QUALITY_ANTIALIASING_OFF";
        public const string QUALITY_ANTIALIASING_OFF_DESC = "QUALITY_ANTIALIASING_OFF_DESC";
        public const string QUALITY_ANTIALIASING_FXAA = "QUALITY_ANTIALIASING_FXAA";
        public const string QUALITY_ANTIALIASING_FXAA_DESC = "QUALITY_ANTIALIASING_FXAA_DESC";
        public const string QUALITY_ANTIALIASING_SMAA = "QUALITY_ANTIALIASING_SMAA";
        public const string QUALITY_ANTIALIASING_SMAA_DESC = "QUALITY_ANTIALIASING_SMAA_DESC";
        public const string QUALITY_ANTIALIASING_TXAA = "QUALITY_ANTIALIASING_TXAA";
        public const string QUALITY_ANTIALIASING_TXAA_DESC = "QUALITY_ANTIALIASING_TXAA_DESC";

        /// <summary>
        /// Bloom has OFF and ON with DESC twins.
        /// </summary>
        public const string QUALITY_BLOOM_OFF = "QUALITY_BLOOM_OFF";
        public const string QUALITY_BLOOM_OFF_DESC = "QUALITY_BLOOM_OFF_DESC";
        public const string QUALITY_BLOOM_ON = "QUALITY_BLOOM_ON";
        public const string QUALITY_BLOOM_ON_DESC = "QUALITY_BLOOM_ON_DESC";

        /// <summary>
        /// Motion blur declares ON before OFF, the reverse of the other blocks; the order of
        /// declaration does not change any value.
        /// </summary>
        public const string QUALITY_MOTION_BLUR_ON = "QUALITY_MOTION_BLUR_ON";
        public const string QUALITY_MOTION_BLUR_ON_DESC = "QUALITY_MOTION_BLUR_ON_DESC";
        public const string QUALITY_MOTION_BLUR_OFF = "QUALITY_MOTION_BLUR_OFF";
        public const string QUALITY_MOTION_BLUR_OFF_DESC = "QUALITY_MOTION_BLUR_OFF_DESC";

        //New Game Options
        public const string NEW_GAME_MODE_SINGLE_PLAYER = "NEW_GAME_MODE_SINGLE_PLAYER";
        /// <summary>
        /// The mode values are SINGLE_PLAYER and COOP_PLAYER; both already contain MODE in their
        /// prefix NEW_GAME_MODE_.
        /// </summary>
        public const string NEW_GAME_MODE_COOP_PLAYER = "NEW_GAME_MODE_COOP_PLAYER";

        /// <summary>
        /// Difficulty has three values, NORMAL, HARD and CREATIVE. NEW_GAME_MODE_DIFFICULTY_NORMAL
        /// and NEW_GAME_MODE_WILDLIFE_NORMAL both end in NORMAL but are separate keys.
        /// </summary>
        public const string NEW_GAME_MODE_DIFFICULTY_NORMAL = "NEW_GAME_MODE_DIFFICULTY_NORMAL";
        public const string NEW_GAME_MODE_DIFFICULTY_HARD = "NEW_GAME_MODE_DIFFICULTY_HARD";
        public const string NEW_GAME_MODE_DIFFICULTY_CREATIVE = "NEW_GAME_MODE_DIFFICULTY_CREATIVE";

        /// <summary>
        /// The world values are EXISTING and RANDOM.
        /// </summary>
        public const string NEW_GAME_MODE_WORLD_EXISTING = "NEW_GAME_MODE_WORLD_EXISTING";
        public const string NEW_GAME_MODE_WORLD_RANDOM = "NEW_GAME_MODE_WORLD_RANDOM";

        /// <summary>
        /// Gender has two values, MALE and FEMALE.
        /// </summary>
        public const string NEW_GAME_MODE_GENDER_MALE = "NEW_GAME_MODE_GENDER_MALE";
        public const string NEW_GAME_MODE_GENDER_FEMALE = "NEW_GAME_MODE_GENDER_FEMALE";

        /// <summary>
        /// Permadeath has ON and OFF, separate from TEXT_ON, TEXT_OFF and the QUALITY_ on and off
        /// keys.
        /// </summary>
        public const string NEW_GAME_MODE_PERMADEATH_ON = "NEW_GAME_MODE_PERMADEATH_ON";
        public const string NEW_GAME_MODE_PERMADEATH_OFF = "NEW_GAME_MODE_PERMADEATH_OFF";

        /// <summary>
        /// Wildlife has three values, NORMAL, PASSIVE and REMOVED.
        /// </summary>
        public const string NEW_GAME_MODE_WILDLIFE_NORMAL = "NEW_GAME_MODE_WILDLIFE_NORMAL";
        public const string NEW_GAME_MODE_WILDLIFE_PASSIVE = "NEW_GAME_MODE_WILDLIFE_PASSIVE";
        public const string NEW_GAME_MODE_WILDLIFE_REMOVED = "NEW_GAME_MODE_WILDLIFE_REMOVED";

        /// <summary>
        /// Every one of the 14 NEW_GAME_MODE_ values above has a twin formed by appending _DESC, as
        /// NEW_GAME_MODE_WILDLIFE_PASSIVE gives NEW_GAME_MODE_WILDLIFE_PASSIVE_DESC; the twins are
        /// listed in the same group order.
        /// </summary>
        public const string NEW_GAME_MODE_SINGLE_PLAYER_DESC = "NEW_GAME_MODE_SINGLE_PLAYER_DESC";
        public const string NEW_GAME_MODE_COOP_PLAYER_DESC = "NEW_GAME_MODE_COOP_PLAYER_DESC";
        public const string NEW_GAME_MODE_DIFFICULTY_NORMAL_DESC = "NEW_GAME_MODE_DIFFICULTY_NORMAL_DESC";
        public const string NEW_GAME_MODE_DIFFICULTY_HARD_DESC = "NEW_GAME_MODE_DIFFICULTY_HARD_DESC";
        public const string NEW_GAME_MODE_DIFFICULTY_CREATIVE_DESC = "NEW_GAME_MODE_DIFFICULTY_CREATIVE_DESC";

        public const string NEW_GAME_MODE_WORLD_EXISTING_DESC = "NEW_GAME_MODE_WORLD_EXISTING_DESC";
        public const string NEW_GAME_MODE_WORLD_RANDOM_DESC = "NEW_GAME_MODE_WORLD_RANDOM_DESC";

        public const string NEW_GAME_MODE_GENDER_MALE_DESC = "NEW_GAME_MODE_GENDER_MALE_DESC";
        public const string NEW_GAME_MODE_GENDER_FEMALE_DESC = "NEW_GAME_MODE_GENDER_FEMALE_DESC";

        public const string NEW_GAME_MODE_PERMADEATH_ON_DESC = "NEW_GAME_MODE_PERMADEATH_ON_DESC";
        public const string NEW_GAME_MODE_PERMADEATH_OFF_DESC = "NEW_GAME_MODE_PERMADEATH_OFF_DESC";

        public const string NEW_GAME_MODE_WILDLIFE_NORMAL_DESC = "NEW_GAME_MODE_WILDLIFE_NORMAL_DESC";
        public const string NEW_GAME_MODE_WILDLIFE_PASSIVE_DESC = "NEW_GAME_MODE_WILDLIFE_PASSIVE_DESC";
        public const string NEW_GAME_MODE_WILDLIFE_REMOVED_DESC = "NEW_GAME_MODE_WILDLIFE_REMOVED_DESC";

        //Save Database
        public const string SAVE_DB_ERROR_TITLE = "SAVE_DB_ERROR_TITLE";
        /// <summary>
        /// This pair uses the SAVE_DB_ prefix and is separate from every other error title in the
        /// class.
        /// </summary>
        public const string SAVE_DB_ERROR_DESC = "SAVE_DB_ERROR_DESC";

        //Notifications
        public const string NOTIFICATION_NEW_NOTIFICATION_TITLE = "NOTIFICATION_NEW_NOTIFICATION_TITLE";

        //Objectives
        public const string NOTIFICATION_OBJECTIVE_NEW_OBJECTIVES_TITLE = "NOTIFICATION_OBJECTIVE_NEW_OBJECTIVES_TITLE";

        //GameObjects/GameManager/DaysSurvived
        public const string DAYS_SURVIVED_NTF_TITLE = "DAYS_SURVIVED_NTF_TITLE";

        //Database/Missions
        //MISSIONS_MISSION_<codename>_NAME/DESC
        public const string MISSIONS_MISSION_GREAT_ABAIA_NAME  =  "MISSIONS_MISSION_GREAT_ABAIA_NAME"; 
        /// <summary>
        /// For each mission codename listed, swapping the final NAME for DESC gives its description
        /// key, as MISSIONS_MISSION_MEGALODON_NAME becomes MISSIONS_MISSION_MEGALODON_DESC. The
        /// extra spaces around the equals signs on these lines do not affect the values.
        /// </summary>
        public const string MISSIONS_MISSION_GREAT_ABAIA_DESC  =  "MISSIONS_MISSION_GREAT_ABAIA_DESC"; 
        public const string MISSIONS_MISSION_MEGALODON_NAME  =  "MISSIONS_MISSION_MEGALODON_NAME"; 
        public const string MISSIONS_MISSION_MEGALODON_DESC  =  "MISSIONS_MISSION_MEGALODON_DESC"; 
        public const string MISSIONS_MISSION_LUSCA_GREAT_NAME  =  "MISSIONS_MISSION_LUSCA_GREAT_NAME"; 
        public const string MISSIONS_MISSION_LUSCA_GREAT_DESC  =  "MISSIONS_MISSION_LUSCA_GREAT_DESC";
        /// <summary>
        /// After the three codenames come shared mission keys. FAILED has a LABEL and a DESC,
        /// COMPLETED only a LABEL, and the reward keys split into a title and a quantity label.
        /// </summary>
        public const string MISSIONS_MISSION_FAILED_LABEL = "MISSIONS_MISSION_FAILED_LABEL";
        public const string MISSIONS_MISSION_FAILED_DESC = "MISSIONS_MISSION_FAILED_DESC";
        public const string MISSIONS_MISSION_COMPLETED_LABEL = "MISSIONS_MISSION_COMPLETED_LABEL";
        public const string MISSIONS_MISSION_REWARD_TITLE_LABEL = "MISSIONS_MISSION_REWARD_TITLE_LABEL";
        public const string MISSIONS_MISSION_REWARD_QUANTITY_LABEL = "MISSIONS_MISSION_REWARD_QUANTITY_LABEL";
        /// <summary>
        /// These two keys end in NTF and FAILED rather than LABEL or DESC; like the rest, each is a
        /// full key on its own.
        /// </summary>
        public const string MISSIONS_MISSION_CRAFTING_COMBINATION_UNLOCK_NTF = "MISSIONS_MISSION_CRAFTING_COMBINATION_UNLOCK_NTF";
        public const string MISSIONS_MISSION_ASSET_LOADER_FAILED = "MISSIONS_MISSION_ASSET_LOADER_FAILED";

        //GameObject/UI/GameOverScreen
        public const string GAME_OVER_SCREEN_LABEL_GAME_OVER = "GAME_OVER_SCREEN_LABEL_GAME_OVER";
        /// <summary>
        /// DAY and DAYS differ only by a final S; the class does not choose between them, so any
        /// choice by count is made by the caller.
        /// </summary>
        public const string GAME_OVER_SCREEN_LABEL_YOU_DIED = "GAME_OVER_SCREEN_LABEL_YOU_DIED";
        public const string GAME_OVER_SCREEN_LABEL_YOU_DIED_FROM_DESC = "GAME_OVER_SCREEN_LABEL_YOU_DIED_FROM_DESC";
        public const string GAME_OVER_SCREEN_LABEL_YOU_SURVIVED_DAYS_DESC = "GAME_OVER_SCREEN_LABEL_YOU_SURVIVED_DAYS_DESC";
        public const string GAME_OVER_SCREEN_DAY = "GAME_OVER_SCREEN_DAY";
        public const string GAME_OVER_SCREEN_DAYS = "GAME_OVER_SCREEN_DAYS";
        public const string GAME_OVER_SCREEN_LABEL_PRESS_ANY_KEY_DESC = "GAME_OVER_SCREEN_LABEL_PRESS_ANY_KEY_DESC";

        //Player/Status
        public const string PLAYER_STATUS_EFFECT_HEALTHY = "PLAYER_STATUS_EFFECT_HEALTHY";
        /// <summary>
        /// Sixteen status effect keys are declared, from HEALTHY to MALNUTRITION.
        /// </summary>
        public const string PLAYER_STATUS_EFFECT_SUNBLOCK = "PLAYER_STATUS_EFFECT_SUNBLOCK";
        public const string PLAYER_STATUS_EFFECT_SHARK_REPELLENT = "PLAYER_STATUS_EFFECT_SHARK_REPELLENT";
        public const string PLAYER_STATUS_EFFECT_BREATH_BOOST = "PLAYER_STATUS_EFFECT_BREATH_BOOST";
        public const string PLAYER_STATUS_EFFECT_SPLINT = "PLAYER_STATUS_EFFECT_SPLINT";
        public const string PLAYER_STATUS_EFFECT_TIRED = "PLAYER_STATUS_EFFECT_TIRED";
        public const string PLAYER_STATUS_EFFECT_STARVATION = "PLAYER_STATUS_EFFECT_STARVATION";
        public const string PLAYER_STATUS_EFFECT_DEHYDRATION = "PLAYER_STATUS_EFFECT_DEHYDRATION";
        public const string PLAYER_STATUS_EFFECT_BLEEDING = "PLAYER_STATUS_EFFECT_BLEEDING";
        public const string PLAYER_STATUS_EFFECT_DROWNING = "PLAYER_STATUS_EFFECT_DROWNING";
        public const string PLAYER_STATUS_EFFECT_BROKEN_BONES = "PLAYER_STATUS_EFFECT_BROKEN_BONES";
        public const string PLAYER_STATUS_EFFECT_ILLNESS = "PLAYER_STATUS_EFFECT_ILLNESS";
        public const string PLAYER_STATUS_EFFECT_POISONING = "PLAYER_STATUS_EFFECT_POISONING";
        public const string PLAYER_STATUS_EFFECT_SUNSTROKE = "PLAYER_STATUS_EFFECT_SUNSTROKE";
        public const string PLAYER_STATUS_EFFECT_DIARRHOEA = "PLAYER_STATUS_EFFECT_DIARRHOEA";
        public const string PLAYER_STATUS_EFFECT_MALNUTRITION = "PLAYER_STATUS_EFFECT_MALNUTRITION";

        /// <summary>
        /// Five skill keys come first, followed by one NTF title that is not itself a skill.
        /// </summary>
        public const string PLAYER_SKILL_HUNTING = "PLAYER_SKILL_HUNTING";
        public const string PLAYER_SKILL_COOKING = "PLAYER_SKILL_COOKING";
        public const string PLAYER_SKILL_HARVESTING = "PLAYER_SKILL_HARVESTING";
        public const string PLAYER_SKILL_PHYSICAL = "PLAYER_SKILL_PHYSICAL";
        public const string PLAYER_SKILL_CRAFTSMANSHIP = "PLAYER_SKILL_CRAFTSMANSHIP";
        public const string PLAYER_SKILL_NTF_LEVEL_UP_TITLE = "PLAYER_SKILL_NTF_LEVEL_UP_TITLE";

        /// <summary>
        /// The 15 speech keys do not use the same words as the status effect keys: STARVING against
        /// STARVATION, POISON against POISONING, REPELLENT against SHARK_REPELLENT and BREATH
        /// against BREATH_BOOST. A speech key cannot be built by swapping prefixes on a status
        /// effect key.
        /// </summary>
        public const string PLAYER_SPEECH_STATUS_STARVING = "PLAYER_SPEECH_STATUS_STARVING";
        public const string PLAYER_SPEECH_STATUS_DEHYDRATION = "PLAYER_SPEECH_STATUS_DEHYDRATION";
        public const string PLAYER_SPEECH_STATUS_BROKEN_BONES = "PLAYER_SPEECH_STATUS_BROKEN_BONES";
        public const string PLAYER_SPEECH_STATUS_ILLNESS = "PLAYER_SPEECH_STATUS_ILLNESS";
        public const string PLAYER_SPEECH_STATUS_POISON = "PLAYER_SPEECH_STATUS_POISON";
        public const string PLAYER_SPEECH_STATUS_BLEEDING = "PLAYER_SPEECH_STATUS_BLEEDING";
        public const string PLAYER_SPEECH_STATUS_HYPOTHERMIA = "PLAYER_SPEECH_STATUS_HYPOTHERMIA";
        public const string PLAYER_SPEECH_STATUS_HEALTH_REGENERATION = "PLAYER_SPEECH_STATUS_HEALTH_REGENERATION";
        public const string PLAYER_SPEECH_STATUS_TIRED = "PLAYER_SPEECH_STATUS_TIRED";
        public const string PLAYER_SPEECH_STATUS_SUNBURN = "PLAYER_SPEECH_STATUS_SUNBURN";
        public const string PLAYER_SPEECH_STATUS_REPELLENT = "PLAYER_SPEECH_STATUS_REPELLENT";
        public const string PLAYER_SPEECH_STATUS_SUNBLOCK = "PLAYER_SPEECH_STATUS_SUNBLOCK";
        public const string PLAYER_SPEECH_STATUS_BREATH = "PLAYER_SPEECH_STATUS_BREATH";
        public const string PLAYER_SPEECH_STATUS_DIARRHOEA = "PLAYER_SPEECH_STATUS_DIARRHOEA";
        public const string PLAYER_SPEECH_STATUS_END_OBJECTIVES_COMPLETED = "PLAYER_SPEECH_STATUS_END_OBJECTIVES_COMPLETED";

        /// <summary>
        /// Six UV index labels run from NONE to EXTREME; PLAYER_WATCH_UV_INDEX_LABEL_NONE is a
        /// different string from the bare NONE key.
        /// </summary>
        public const string PLAYER_WATCH_UV_INDEX_LABEL_NONE = "PLAYER_WATCH_UV_INDEX_LABEL_NONE";
        public const string PLAYER_WATCH_UV_INDEX_LABEL_LOW = "PLAYER_WATCH_UV_INDEX_LABEL_LOW";
        public const string PLAYER_WATCH_UV_INDEX_LABEL_MEDIUM = "PLAYER_WATCH_UV_INDEX_LABEL_MEDIUM";
        public const string PLAYER_WATCH_UV_INDEX_LABEL_HIGH = "PLAYER_WATCH_UV_INDEX_LABEL_HIGH";
        public const string PLAYER_WATCH_UV_INDEX_LABEL_VERY_HIGH = "PLAYER_WATCH_UV_INDEX_LABEL_VERY_HIGH";
        public const string PLAYER_WATCH_UV_INDEX_LABEL_EXTREME = "PLAYER_WATCH_UV_INDEX_LABEL_EXTREME";
        /// <summary>
        /// This watch label stands apart from the UV labels and has no number or level.
        /// </summary>
        public const string PLAYER_WATCH_STATUS_EFFECTS_LABEL = "PLAYER_WATCH_STATUS_EFFECTS_LABEL";


        //Player/Crafting
        public const string QUICK_CRAFT_MENU_TITLE = "QUICK_CRAFT_MENU_TITLE";

        /// <summary>
        /// The crafting menu keys include CRAFTING_MENU_PIN, which is a different string from
        /// INPUT_ACTION_CRAFTING_MENU_PIN even though they share the last three words.
        /// </summary>
        public const string CRAFTING_MENU_CRAFTSMANSHIP_LEVEL_LABEL = "CRAFTING_MENU_CRAFTSMANSHIP_LEVEL_LABEL";
        public const string CRAFTING_MENU_TOOL_REQUIRED = "CRAFTING_MENU_TOOL_REQUIRED";
        public const string CRAFTING_MENU_PIN = "CRAFTING_MENU_PIN";
        public const string CRAFTING_MENU_NTF_ITEM_STORED_BACKPACK_DESC = "CRAFTING_MENU_NTF_ITEM_STORED_BACKPACK_DESC";
        /// <summary>
        /// PINNED_CRAFTING_COMBO_NTF_TITLE uses COMBO where the category keys below use
        /// COMBINATION, so it falls outside their shared prefix.
        /// </summary>
        public const string PINNED_CRAFTING_COMBO_NTF_TITLE = "PINNED_CRAFTING_COMBO_NTF_TITLE";

        /// <summary>
        /// Six crafting categories are declared: CRAFTING, BUILDING, VEHICLES, FARMING, STORY and
        /// CONSUMABLES.
        /// </summary>
        public const string CRAFTING_COMBINATION_CATEGORY_CRAFTING = "CRAFTING_COMBINATION_CATEGORY_CRAFTING";
        public const string CRAFTING_COMBINATION_CATEGORY_BUILDING = "CRAFTING_COMBINATION_CATEGORY_BUILDING";
        public const string CRAFTING_COMBINATION_CATEGORY_VEHICLES = "CRAFTING_COMBINATION_CATEGORY_VEHICLES";
        public const string CRAFTING_COMBINATION_CATEGORY_FARMING = "CRAFTING_COMBINATION_CATEGORY_FARMING";
        public const string CRAFTING_COMBINATION_CATEGORY_STORY = "CRAFTING_COMBINATION_CATEGORY_STORY";
        public const string CRAFTING_COMBINATION_CATEGORY_CONSUMABLES = "CRAFTING_COMBINATION_CATEGORY_CONSUMABLES";
        /// <summary>
        /// Subcategory keys put the category word before SUBCATEGORY, but the vehicle ones use
        /// VEHICLE where the category key uses VEHICLES. The full name has to be written out rather
        /// than built from the category key.
        /// </summary>
        public const string CRAFTING_COMBINATION_CRAFTING_SUBCATEGORY_TOOLS = "CRAFTING_COMBINATION_CRAFTING_SUBCATEGORY_TOOLS";
        public const string CRAFTING_COMBINATION_CRAFTING_SUBCATEGORY_STRUCTURES = "CRAFTING_COMBINATION_CRAFTING_SUBCATEGORY_STRUCTURES";
        public const string CRAFTING_COMBINATION_CRAFTING_SUBCATEGORY_FURNITURE = "CRAFTING_COMBINATION_CRAFTING_SUBCATEGORY_FURNITURE";
        public const string CRAFTING_COMBINATION_CRAFTING_SUBCATEGORY_HUNTING = "CRAFTING_COMBINATION_CRAFTING_SUBCATEGORY_HUNTING";
        public const string CRAFTING_COMBINATION_CRAFTING_SUBCATEGORY_TOOL_BELT = "CRAFTING_COMBINATION_CRAFTING_SUBCATEGORY_TOOL_BELT";
        /// <summary>
        /// Building has seven subcategories, from FOUNDATION to ROOFS.
        /// </summary>
        public const string CRAFTING_COMBINATION_BUILDING_SUBCATEGORY_FOUNDATION = "CRAFTING_COMBINATION_BUILDING_SUBCATEGORY_FOUNDATION";
        public const string CRAFTING_COMBINATION_BUILDING_SUBCATEGORY_FLOORS = "CRAFTING_COMBINATION_BUILDING_SUBCATEGORY_FLOORS";
        public const string CRAFTING_COMBINATION_BUILDING_SUBCATEGORY_WALLS = "CRAFTING_COMBINATION_BUILDING_SUBCATEGORY_WALLS";
        public const string CRAFTING_COMBINATION_BUILDING_SUBCATEGORY_WINDOWS = "CRAFTING_COMBINATION_BUILDING_SUBCATEGORY_WINDOWS";
        public const string CRAFTING_COMBINATION_BUILDING_SUBCATEGORY_ARCHES = "CRAFTING_COMBINATION_BUILDING_SUBCATEGORY_ARCHES";
        public const string CRAFTING_COMBINATION_BUILDING_SUBCATEGORY_DOORS = "CRAFTING_COMBINATION_BUILDING_SUBCATEGORY_DOORS";
        public const string CRAFTING_COMBINATION_BUILDING_SUBCATEGORY_STEPS = "CRAFTING_COMBINATION_BUILDING_SUBCATEGORY_STEPS";
        public const string CRAFTING_COMBINATION_BUILDING_SUBCATEGORY_ROOFS = "CRAFTING_COMBINATION_BUILDING_SUBCATEGORY_ROOFS";

        /// <summary>
        /// Vehicle has four subcategories, three of them starting with RAFT_.
        /// </summary>
        public const string CRAFTING_COMBINATION_VEHICLE_SUBCATEGORY_RAFT_BUOYANCY = "CRAFTING_COMBINATION_VEHICLE_SUBCATEGORY_RAFT_BUOYANCY";
        public const string CRAFTING_COMBINATION_VEHICLE_SUBCATEGORY_RAFT_FLOORS = "CRAFTING_COMBINATION_VEHICLE_SUBCATEGORY_RAFT_FLOORS";
        public const string CRAFTING_COMBINATION_VEHICLE_SUBCATEGORY_RAFT_MOVEMENT = "CRAFTING_COMBINATION_VEHICLE_SUBCATEGORY_RAFT_MOVEMENT";
        public const string CRAFTING_COMBINATION_VEHICLE_SUBCATEGORY_GYROCOPTER = "CRAFTING_COMBINATION_VEHICLE_SUBCATEGORY_GYROCOPTER";

        /// <summary>
        /// Farming, story and consumables each have one subcategory; the consumables one repeats
        /// CONSUMABLES twice in its name.
        /// </summary>
        public const string CRAFTING_COMBINATION_FARMING_SUBCATEGORY_PLOTS = "CRAFTING_COMBINATION_FARMING_SUBCATEGORY_PLOTS";

        public const string CRAFTING_COMBINATION_STORY_SUBCATEGORY_TROPHIES = "CRAFTING_COMBINATION_STORY_SUBCATEGORY_TROPHIES";

        public const string CRAFTING_COMBINATION_CONSUMABLES_SUBCATEGORY_CONSUMABLES = "CRAFTING_COMBINATION_CONSUMABLES_SUBCATEGORY_CONSUMABLES";

        //Player/Inventory
        public const string INVENTORY_MENU_BACKPACK_TITLE = "INVENTORY_MENU_BACKPACK_TITLE";
        /// <summary>
        /// The inventory menu has one title and two NTF descriptions;
        /// INVENTORY_MENU_NTF_ITEM_STORED_DESC is a different string from
        /// CRAFTING_MENU_NTF_ITEM_STORED_BACKPACK_DESC.
        /// </summary>
        public const string INVENTORY_MENU_NTF_NOT_ENOUGH_ROOM_DESC = "INVENTORY_MENU_NTF_NOT_ENOUGH_ROOM_DESC";
        public const string INVENTORY_MENU_NTF_ITEM_STORED_DESC = "INVENTORY_MENU_NTF_ITEM_STORED_DESC";

        /// <summary>
        /// Backpack has three data keys (DISPLAY_NAME, DESC and CLASSIFICATION), empty hands has
        /// two and storage has two; no entry has all four.
        /// </summary>
        public const string INVENTORY_DATA_BACKPACK_DISPLAY_NAME = "INVENTORY_DATA_BACKPACK_DISPLAY_NAME";
        public const string INVENTORY_DATA_BACKPACK_DESC = "INVENTORY_DATA_BACKPACK_DESC";
        public const string INVENTORY_DATA_BACKPACK_CLASSIFICATION = "INVENTORY_DATA_BACKPACK_CLASSIFICATION";
        public const string INVENTORY_DATA_EMPTY_HANDS_DISPLAY_NAME = "INVENTORY_DATA_EMPTY_HANDS_DISPLAY_NAME";
        public const string INVENTORY_DATA_EMPTY_HANDS_DESC = "INVENTORY_DATA_EMPTY_HANDS_DESC";
        public const string INVENTORY_DATA_STORAGE_DESC = "INVENTORY_DATA_STORAGE_DESC";
        public const string INVENTORY_DATA_STORAGE_CLASSIFICATION = "INVENTORY_DATA_STORAGE_CLASSIFICATION";

        //Attribute Types
        public const string ATTRIBUTE_TYPE_CRUDE = "ATTRIBUTE_TYPE_CRUDE";
        /// <summary>
        /// The attribute type keys form one flat list, and no key here is reached by appending to
        /// another.
        /// </summary>
        public const string ATTRIBUTE_TYPE_REFINED = "ATTRIBUTE_TYPE_REFINED";
        public const string ATTRIBUTE_TYPE_SMALL = "ATTRIBUTE_TYPE_SMALL";
        public const string ATTRIBUTE_TYPE_MEDIUM = "ATTRIBUTE_TYPE_MEDIUM";
        public const string ATTRIBUTE_TYPE_LARGE = "ATTRIBUTE_TYPE_LARGE";
        public const string ATTRIBUTE_TYPE_GIANT = "ATTRIBUTE_TYPE_GIANT";
        public const string ATTRIBUTE_TYPE_FIBROUS = "ATTRIBUTE_TYPE_FIBROUS";
        public const string ATTRIBUTE_TYPE_DRIFTWOOD = "ATTRIBUTE_TYPE_DRIFTWOOD";
        public const string ATTRIBUTE_TYPE_WOOD = "ATTRIBUTE_TYPE_WOOD";
        public const string ATTRIBUTE_TYPE_PLANK = "ATTRIBUTE_TYPE_PLANK";
        public const string ATTRIBUTE_TYPE_CORRUGATED = "ATTRIBUTE_TYPE_CORRUGATED";
        public const string ATTRIBUTE_TYPE_CONTAINER = "ATTRIBUTE_TYPE_CONTAINER";
        public const string ATTRIBUTE_TYPE_STEEL = "ATTRIBUTE_TYPE_STEEL";
        public const string ATTRIBUTE_TYPE_FLARE = "ATTRIBUTE_TYPE_FLARE";
        public const string ATTRIBUTE_TYPE_SPEAR = "ATTRIBUTE_TYPE_SPEAR";
        public const string ATTRIBUTE_TYPE_BOLTACTION = "ATTRIBUTE_TYPE_BOLTACTION";
        /// <summary>
        /// KURA, QUWAWA and YUCCA appear again in FARMING_KURA_FRUIT_DESC, FARMING_QUWAWA_DESC and
        /// FARMING_YUCCA_CUTTING_DESC, each with different surrounding words, so one cannot be
        /// derived from the other by a fixed prefix swap.
        /// </summary>
        public const string ATTRIBUTE_TYPE_KURA = "ATTRIBUTE_TYPE_KURA";
        public const string ATTRIBUTE_TYPE_QUWAWA = "ATTRIBUTE_TYPE_QUWAWA";
        public const string ATTRIBUTE_TYPE_YUCCA = "ATTRIBUTE_TYPE_YUCCA";
        public const string ATTRIBUTE_TYPE_PALM = "ATTRIBUTE_TYPE_PALM";
        public const string ATTRIBUTE_TYPE_PINE = "ATTRIBUTE_TYPE_PINE";
        public const string ATTRIBUTE_TYPE_FICUS = "ATTRIBUTE_TYPE_FICUS";
        public const string ATTRIBUTE_TYPE_TARP = "ATTRIBUTE_TYPE_TARP";
        public const string ATTRIBUTE_TYPE_BARREL = "ATTRIBUTE_TYPE_BARREL";
        public const string ATTRIBUTE_TYPE_BUOYBALLS = "ATTRIBUTE_TYPE_BUOYBALLS";
        public const string ATTRIBUTE_TYPE_TYRES = "ATTRIBUTE_TYPE_TYRES";
        /// <summary>
        /// The fish names here (ARCHER, CLOWN, COD, DISCUS, LION, SARDINE, PILCHARD, GROUPER) are
        /// spelled differently from the matching ANIMALS_ and FISH_GROUP_ keys: LION here, LIONFISH
        /// there.
        /// </summary>
        public const string ATTRIBUTE_TYPE_ARCHER = "ATTRIBUTE_TYPE_ARCHER";
        public const string ATTRIBUTE_TYPE_CLOWN = "ATTRIBUTE_TYPE_CLOWN";
        public const string ATTRIBUTE_TYPE_COD = "ATTRIBUTE_TYPE_COD";
        public const string ATTRIBUTE_TYPE_DISCUS = "ATTRIBUTE_TYPE_DISCUS";
        public const string ATTRIBUTE_TYPE_LION = "ATTRIBUTE_TYPE_LION";
        public const string ATTRIBUTE_TYPE_SARDINE = "ATTRIBUTE_TYPE_SARDINE";
        public const string ATTRIBUTE_TYPE_PILCHARD = "ATTRIBUTE_TYPE_PILCHARD";
        public const string ATTRIBUTE_TYPE_GROUPER = "ATTRIBUTE_TYPE_GROUPER";
        public const string ATTRIBUTE_TYPE_GOBLIN = "ATTRIBUTE_TYPE_GOBLIN";
        public const string ATTRIBUTE_TYPE_GREAT_WHITE = "ATTRIBUTE_TYPE_GREAT_WHITE";
        public const string ATTRIBUTE_TYPE_HAMMERHEAD = "ATTRIBUTE_TYPE_HAMMERHEAD";
        public const string ATTRIBUTE_TYPE_TIGER = "ATTRIBUTE_TYPE_TIGER";
        public const string ATTRIBUTE_TYPE_WHALE = "ATTRIBUTE_TYPE_WHALE";
        public const string ATTRIBUTE_TYPE_MARLIN = "ATTRIBUTE_TYPE_MARLIN";
        /// <summary>
        /// ROCK and CLAY close the list; ATTRIBUTE_TYPE_ROCK is a different key from
        /// INTERACTIVE_TYPE_CRAFTING_ROCK and CRAFTING_ROCK_DESC.
        /// </summary>
        public const string ATTRIBUTE_TYPE_ROCK = "ATTRIBUTE_TYPE_ROCK";
        public const string ATTRIBUTE_TYPE_CLAY = "ATTRIBUTE_TYPE_CLAY";

        //Interactive Object Types
        public const string INTERACTIVE_TYPE_DOOR = "INTERACTIVE_TYPE_DOOR";
        /// <summary>
        /// Interactive type keys take a second word as their group: BUILDING_, CRAFTING_, STATION_,
        /// FOOD_, TREES_, MEDICAL_, TOOLS_, ANIMALS_, EASTEREGG_ and AIRCRAFT_, with some keys such
        /// as DOOR, CONTAINER and HOOK having no group word.
        /// </summary>
        public const string INTERACTIVE_TYPE_CONTAINER = "INTERACTIVE_TYPE_CONTAINER";
        public const string INTERACTIVE_TYPE_CONTAINER_SHELF = "INTERACTIVE_TYPE_CONTAINER_SHELF";
        public const string INTERACTIVE_TYPE_BUILDING_FOUNDATION = "INTERACTIVE_TYPE_BUILDING_FOUNDATION";
        public const string INTERACTIVE_TYPE_BUILDING_FOUNDATION_WEDGE = "INTERACTIVE_TYPE_BUILDING_FOUNDATION_WEDGE";
        public const string INTERACTIVE_TYPE_BUILDING_FLOOR = "INTERACTIVE_TYPE_BUILDING_FLOOR";
        public const string INTERACTIVE_TYPE_BUILDING_FLOOR_WEDGE = "INTERACTIVE_TYPE_BUILDING_FLOOR_WEDGE";
        public const string INTERACTIVE_TYPE_BUILDING_ROOF_WEDGE = "INTERACTIVE_TYPE_BUILDING_ROOF_WEDGE";
        public const string INTERACTIVE_TYPE_BUILDING_ROOF_MIDDLE = "INTERACTIVE_TYPE_BUILDING_ROOF_MIDDLE";
        public const string INTERACTIVE_TYPE_BUILDING_ROOF_CAP = "INTERACTIVE_TYPE_BUILDING_ROOF_CAP";
        public const string INTERACTIVE_TYPE_BUILDING_ROOF_CORNER = "INTERACTIVE_TYPE_BUILDING_ROOF_CORNER";
        public const string INTERACTIVE_TYPE_BUILDING_PANEL = "INTERACTIVE_TYPE_BUILDING_PANEL";
        public const string INTERACTIVE_TYPE_BUILDING_PANEL_DOOR = "INTERACTIVE_TYPE_BUILDING_PANEL_DOOR";
        public const string INTERACTIVE_TYPE_BUILDING_WALL = "INTERACTIVE_TYPE_BUILDING_WALL";
        public const string INTERACTIVE_TYPE_BUILDING_WALL_HALF = "INTERACTIVE_TYPE_BUILDING_WALL_HALF";
        public const string INTERACTIVE_TYPE_BUILDING_WALL_WINDOW = "INTERACTIVE_TYPE_BUILDING_WALL_WINDOW";
        /// <summary>
        /// INTERACTIVE_TYPE_BUILDING_DOOR, INTERACTIVE_TYPE_BUILDING_PANEL_DOOR and the bare
        /// INTERACTIVE_TYPE_DOOR are three separate keys.
        /// </summary>
        public const string INTERACTIVE_TYPE_BUILDING_DOOR = "INTERACTIVE_TYPE_BUILDING_DOOR";
        public const string INTERACTIVE_TYPE_BUILDING_ARCH = "INTERACTIVE_TYPE_BUILDING_ARCH";
        public const string INTERACTIVE_TYPE_BUILDING_STEPS = "INTERACTIVE_TYPE_BUILDING_STEPS";
        public const string INTERACTIVE_TYPE_BUILDING_FARMING_PLOT = "INTERACTIVE_TYPE_BUILDING_FARMING_PLOT";
        /// <summary>
        /// The raft parts sit under BUILDING_RAFT_, and the gyro parts under
        /// BUILDING_VEHICLE_GYRO_, so a prefix search for BUILDING_VEHICLE_ finds the gyro keys and
        /// the liferaft key but no raft key.
        /// </summary>
        public const string INTERACTIVE_TYPE_BUILDING_RAFT_BASE = "INTERACTIVE_TYPE_BUILDING_RAFT_BASE";
        public const string INTERACTIVE_TYPE_BUILDING_RAFT_FLOOR = "INTERACTIVE_TYPE_BUILDING_RAFT_FLOOR";
        public const string INTERACTIVE_TYPE_BUILDING_RAFT_SAIL = "INTERACTIVE_TYPE_BUILDING_RAFT_SAIL";
        public const string INTERACTIVE_TYPE_BUILDING_RAFT_RUDDER = "INTERACTIVE_TYPE_BUILDING_RAFT_RUDDER";
        public const string INTERACTIVE_TYPE_BUILDING_RAFT_CANOPY = "INTERACTIVE_TYPE_BUILDING_RAFT_CANOPY";
        public const string INTERACTIVE_TYPE_BUILDING_RAFT_ANCHOR = "INTERACTIVE_TYPE_BUILDING_RAFT_ANCHOR";
        public const string INTERACTIVE_TYPE_BUILDING_RAFT_MOTOR = "INTERACTIVE_TYPE_BUILDING_RAFT_MOTOR";
        public const string INTERACTIVE_TYPE_BUILDING_VEHICLE_GYRO = "INTERACTIVE_TYPE_BUILDING_VEHICLE_GYRO";
        public const string INTERACTIVE_TYPE_BUILDING_VEHICLE_GYRO_BASE = "INTERACTIVE_TYPE_BUILDING_VEHICLE_GYRO_BASE";
        public const string INTERACTIVE_TYPE_BUILDING_VEHICLE_GYRO_COCKPIT = "INTERACTIVE_TYPE_BUILDING_VEHICLE_GYRO_COCKPIT";
        public const string INTERACTIVE_TYPE_BUILDING_VEHICLE_GYRO_MOTOR = "INTERACTIVE_TYPE_BUILDING_VEHICLE_GYRO_MOTOR";
        public const string INTERACTIVE_TYPE_BUILDING_VEHICLE_GYRO_ROTORS = "INTERACTIVE_TYPE_BUILDING_VEHICLE_GYRO_ROTORS";
        public const string INTERACTIVE_TYPE_BUILDING_VEHICLE_GYRO_SEAT = "INTERACTIVE_TYPE_BUILDING_VEHICLE_GYRO_SEAT";
        public const string INTERACTIVE_TYPE_BUILDING_VEHICLE_GYRO_STRUCTURE = "INTERACTIVE_TYPE_BUILDING_VEHICLE_GYRO_STRUCTURE";
        public const string INTERACTIVE_TYPE_BUILDING_VEHICLE_LIFERAFT = "INTERACTIVE_TYPE_BUILDING_VEHICLE_LIFERAFT";
        /// <summary>
        /// SCRAP and SCRAP_BUOYANT have no group word; CRAFTING_ keys follow.
        /// </summary>
        public const string INTERACTIVE_TYPE_SCRAP = "INTERACTIVE_TYPE_SCRAP";
        public const string INTERACTIVE_TYPE_SCRAP_BUOYANT = "INTERACTIVE_TYPE_SCRAP_BUOYANT";
        public const string INTERACTIVE_TYPE_CRAFTING_STICK = "INTERACTIVE_TYPE_CRAFTING_STICK";
        public const string INTERACTIVE_TYPE_CRAFTING_LOG = "INTERACTIVE_TYPE_CRAFTING_LOG";
        public const string INTERACTIVE_TYPE_CRAFTING_ROCK = "INTERACTIVE_TYPE_CRAFTING_ROCK";
        public const string INTERACTIVE_TYPE_CRAFTING_LEAVES = "INTERACTIVE_TYPE_CRAFTING_LEAVES";
        public const string INTERACTIVE_TYPE_CRAFTING_LASHING = "INTERACTIVE_TYPE_CRAFTING_LASHING";
        public const string INTERACTIVE_TYPE_CRAFTING_CLAY = "INTERACTIVE_TYPE_CRAFTING_CLAY";
        public const string INTERACTIVE_TYPE_CRAFTING_FIRE = "INTERACTIVE_TYPE_CRAFTING_FIRE";
        public const string INTERACTIVE_TYPE_CRAFTING_FIRE_PIT = "INTERACTIVE_TYPE_CRAFTING_FIRE_PIT";
        public const string INTERACTIVE_TYPE_CRAFTING_FIRE_SPIT = "INTERACTIVE_TYPE_CRAFTING_FIRE_SPIT";
        public const string INTERACTIVE_TYPE_CRAFTING_FIRE_TORCH = "INTERACTIVE_TYPE_CRAFTING_FIRE_TORCH";
        public const string INTERACTIVE_TYPE_CRAFTING_PALM_FROND = "INTERACTIVE_TYPE_CRAFTING_PALM_FROND";
        public const string INTERACTIVE_TYPE_CRAFTING_CLOTH = "INTERACTIVE_TYPE_CRAFTING_CLOTH";
        public const string INTERACTIVE_TYPE_CRAFTING_RAWHIDE = "INTERACTIVE_TYPE_CRAFTING_RAWHIDE";
        public const string INTERACTIVE_TYPE_CRAFTING_LEATHER = "INTERACTIVE_TYPE_CRAFTING_LEATHER";
        public const string INTERACTIVE_TYPE_CRAFTING_ENGINE_PART = "INTERACTIVE_TYPE_CRAFTING_ENGINE_PART";
        public const string INTERACTIVE_TYPE_CRAFTING_FILTER_PART = "INTERACTIVE_TYPE_CRAFTING_FILTER_PART";
        public const string INTERACTIVE_TYPE_CRAFTING_ELECTRICAL_PART = "INTERACTIVE_TYPE_CRAFTING_ELECTRICAL_PART";
        public const string INTERACTIVE_TYPE_CRAFTING_FUEL_PART = "INTERACTIVE_TYPE_CRAFTING_FUEL_PART";
        public const string INTERACTIVE_TYPE_CRAFTING_GYRO_PART = "INTERACTIVE_TYPE_CRAFTING_GYRO_PART";
        /// <summary>
        /// The fuel and water stills each have a plain key and a COLLECTOR key, the latter
        /// containing the former as its leading part.
        /// </summary>
        public const string INTERACTIVE_TYPE_CRAFTING_FUEL_STILL = "INTERACTIVE_TYPE_CRAFTING_FUEL_STILL";
        public const string INTERACTIVE_TYPE_CRAFTING_FUEL_STILL_COLLECTOR = "INTERACTIVE_TYPE_CRAFTING_FUEL_STILL_COLLECTOR";
        public const string INTERACTIVE_TYPE_CRAFTING_WATER_STILL = "INTERACTIVE_TYPE_CRAFTING_WATER_STILL";
        public const string INTERACTIVE_TYPE_CRAFTING_WATER_STILL_COLLECTOR = "INTERACTIVE_TYPE_CRAFTING_WATER_STILL_COLLECTOR";
        public const string INTERACTIVE_TYPE_CRAFTING_HOBO_STOVE = "INTERACTIVE_TYPE_CRAFTING_HOBO_STOVE";
        public const string INTERACTIVE_TYPE_CRAFTING_SMOKER = "INTERACTIVE_TYPE_CRAFTING_SMOKER";
        public const string INTERACTIVE_TYPE_CRAFTING_BED = "INTERACTIVE_TYPE_CRAFTING_BED";
        public const string INTERACTIVE_TYPE_CRAFTING_BED_SHELTER = "INTERACTIVE_TYPE_CRAFTING_BED_SHELTER";
        public const string INTERACTIVE_TYPE_CRAFTING_TRAP_FISH = "INTERACTIVE_TYPE_CRAFTING_TRAP_FISH";
        public const string INTERACTIVE_TYPE_CRAFTING_TRAP_BIRD = "INTERACTIVE_TYPE_CRAFTING_TRAP_BIRD";
        /// <summary>
        /// Five STATION_ keys are declared; the names between STATION_ and the end are single items
        /// such as LOOM or BRICK, plus TANNING_RACK.
        /// </summary>
        public const string INTERACTIVE_TYPE_STATION_LOOM = "INTERACTIVE_TYPE_STATION_LOOM";
        public const string INTERACTIVE_TYPE_STATION_TANNING_RACK = "INTERACTIVE_TYPE_STATION_TANNING_RACK";
        public const string INTERACTIVE_TYPE_STATION_BRICK = "INTERACTIVE_TYPE_STATION_BRICK";
        public const string INTERACTIVE_TYPE_STATION_FURNACE = "INTERACTIVE_TYPE_STATION_FURNACE";
        public const string INTERACTIVE_TYPE_STATION_PLANK = "INTERACTIVE_TYPE_STATION_PLANK";
        public const string INTERACTIVE_TYPE_HOOK = "INTERACTIVE_TYPE_HOOK";
        public const string INTERACTIVE_TYPE_SHELF = "INTERACTIVE_TYPE_SHELF";
        public const string INTERACTIVE_TYPE_CHAIR = "INTERACTIVE_TYPE_CHAIR";
        public const string INTERACTIVE_TYPE_TABLE = "INTERACTIVE_TYPE_TABLE";
        /// <summary>
        /// The coconut keys come in four forms, GREEN, DRINKABLE, HALF and FLASK, each its own key.
        /// </summary>
        public const string INTERACTIVE_TYPE_FOOD_COCONUT_GREEN = "INTERACTIVE_TYPE_FOOD_COCONUT_GREEN";
        public const string INTERACTIVE_TYPE_FOOD_COCONUT_DRINKABLE = "INTERACTIVE_TYPE_FOOD_COCONUT_DRINKABLE";
        public const string INTERACTIVE_TYPE_FOOD_COCONUT_HALF = "INTERACTIVE_TYPE_FOOD_COCONUT_HALF";
        public const string INTERACTIVE_TYPE_FOOD_COCONUT_FLASK = "INTERACTIVE_TYPE_FOOD_COCONUT_FLASK";
        public const string INTERACTIVE_TYPE_FOOD_CAN_BEANS = "INTERACTIVE_TYPE_FOOD_CAN_BEANS";
        public const string INTERACTIVE_TYPE_FOOD_POTATO = "INTERACTIVE_TYPE_FOOD_POTATO";
        public const string INTERACTIVE_TYPE_FOOD_WATER_BOTTLE = "INTERACTIVE_TYPE_FOOD_WATER_BOTTLE";
        public const string INTERACTIVE_TYPE_FOOD_WATER_SKIN = "INTERACTIVE_TYPE_FOOD_WATER_SKIN";
        public const string INTERACTIVE_TYPE_FOOD_MEAT = "INTERACTIVE_TYPE_FOOD_MEAT";
        public const string INTERACTIVE_TYPE_FOOD_FRUIT = "INTERACTIVE_TYPE_FOOD_FRUIT";
        /// <summary>
        /// TREES_ has three keys, TREE, SAPLING and BUSH.
        /// </summary>
        public const string INTERACTIVE_TYPE_TREES_TREE = "INTERACTIVE_TYPE_TREES_TREE";
        public const string INTERACTIVE_TYPE_TREES_SAPLING = "INTERACTIVE_TYPE_TREES_SAPLING";
        public const string INTERACTIVE_TYPE_TREES_BUSH = "INTERACTIVE_TYPE_TREES_BUSH";
        /// <summary>
        /// MEDICAL_ keys mix items with plant names; ALOE and ALOE_SALVE are separate, the first
        /// being the leading part of the second.
        /// </summary>
        public const string INTERACTIVE_TYPE_MEDICAL_BANDAGE = "INTERACTIVE_TYPE_MEDICAL_BANDAGE";
        public const string INTERACTIVE_TYPE_MEDICAL_AJUGA = "INTERACTIVE_TYPE_MEDICAL_AJUGA";
        public const string INTERACTIVE_TYPE_MEDICAL_BREATH_BOOST = "INTERACTIVE_TYPE_MEDICAL_BREATH_BOOST";
        public const string INTERACTIVE_TYPE_MEDICAL_REPELLENT = "INTERACTIVE_TYPE_MEDICAL_REPELLENT";
        public const string INTERACTIVE_TYPE_MEDICAL_WAVULAVULA = "INTERACTIVE_TYPE_MEDICAL_WAVULAVULA";
        public const string INTERACTIVE_TYPE_MEDICAL_ALOE = "INTERACTIVE_TYPE_MEDICAL_ALOE";
        public const string INTERACTIVE_TYPE_MEDICAL_ALOE_SALVE = "INTERACTIVE_TYPE_MEDICAL_ALOE_SALVE";
        public const string INTERACTIVE_TYPE_MEDICAL_GAUZE = "INTERACTIVE_TYPE_MEDICAL_GAUZE";
        public const string INTERACTIVE_TYPE_MEDICAL_ANTIDOTE = "INTERACTIVE_TYPE_MEDICAL_ANTIDOTE";
        public const string INTERACTIVE_TYPE_MEDICAL_PIPI = "INTERACTIVE_TYPE_MEDICAL_PIPI";
        public const string INTERACTIVE_TYPE_MEDICAL_SPLINT = "INTERACTIVE_TYPE_MEDICAL_SPLINT";
        /// <summary>
        /// TOOLS_ keys use FISHINGROD as one word, while TOOLS_FISHING_ROD_DESC further down splits
        /// it, so the description key is not the type key's tail with _DESC added.
        /// </summary>
        public const string INTERACTIVE_TYPE_TOOLS_STONE_TOOL = "INTERACTIVE_TYPE_TOOLS_STONE_TOOL";
        public const string INTERACTIVE_TYPE_TOOLS_KNIFE = "INTERACTIVE_TYPE_TOOLS_KNIFE";
        public const string INTERACTIVE_TYPE_TOOLS_AXE = "INTERACTIVE_TYPE_TOOLS_AXE";
        public const string INTERACTIVE_TYPE_TOOLS_HAMMER = "INTERACTIVE_TYPE_TOOLS_HAMMER";
        public const string INTERACTIVE_TYPE_TOOLS_SPEAR = "INTERACTIVE_TYPE_TOOLS_SPEAR";
        public const string INTERACTIVE_TYPE_TOOLS_FISHING_SPEAR = "INTERACTIVE_TYPE_TOOLS_FISHING_SPEAR";
        public const string INTERACTIVE_TYPE_TOOLS_HOE = "INTERACTIVE_TYPE_TOOLS_HOE";
        public const string INTERACTIVE_TYPE_TOOLS_BOW = "INTERACTIVE_TYPE_TOOLS_BOW";
        public const string INTERACTIVE_TYPE_TOOLS_ARROW = "INTERACTIVE_TYPE_TOOLS_ARROW";
        public const string INTERACTIVE_TYPE_TOOLS_SPEARGUN_ARROW = "INTERACTIVE_TYPE_TOOLS_SPEARGUN_ARROW";
        /// <summary>
        /// INTERACTIVE_TYPE_TOOLS_MACHETE is spelled with one T, while its description key
        /// TOOLS_MACHETTE_DESC further down has two, so the two must be copied as they stand.
        /// </summary>
        public const string INTERACTIVE_TYPE_TOOLS_MACHETE = "INTERACTIVE_TYPE_TOOLS_MACHETE";
        public const string INTERACTIVE_TYPE_TOOLS_TORCH = "INTERACTIVE_TYPE_TOOLS_TORCH";
        public const string INTERACTIVE_TYPE_TOOLS_LANTERN = "INTERACTIVE_TYPE_TOOLS_LANTERN";
        public const string INTERACTIVE_TYPE_TOOLS_GUN = "INTERACTIVE_TYPE_TOOLS_GUN";
        public const string INTERACTIVE_TYPE_TOOLS_DUCTTAPE = "INTERACTIVE_TYPE_TOOLS_DUCTTAPE";
        public const string INTERACTIVE_TYPE_TOOLS_COMPASS = "INTERACTIVE_TYPE_TOOLS_COMPASS";
        public const string INTERACTIVE_TYPE_TOOLS_PADDLE = "INTERACTIVE_TYPE_TOOLS_PADDLE";
        public const string INTERACTIVE_TYPE_TOOLS_FISHINGROD = "INTERACTIVE_TYPE_TOOLS_FISHINGROD";
        public const string INTERACTIVE_TYPE_TOOLS_LABEL_MAKER = "INTERACTIVE_TYPE_TOOLS_LABEL_MAKER";
        public const string INTERACTIVE_TYPE_TOOLS_KINDLING = "INTERACTIVE_TYPE_TOOLS_KINDLING";
        public const string INTERACTIVE_TYPE_TOOLS_AIR_TANK = "INTERACTIVE_TYPE_TOOLS_AIR_TANK";
        public const string INTERACTIVE_TYPE_TOOLS_JERRYCAN = "INTERACTIVE_TYPE_TOOLS_JERRYCAN";
        public const string INTERACTIVE_TYPE_TOOLS_PICK = "INTERACTIVE_TYPE_TOOLS_PICK";
        public const string INTERACTIVE_TYPE_TOOLS_BOBBER = "INTERACTIVE_TYPE_TOOLS_BOBBER";
        public const string INTERACTIVE_TYPE_TOOLS_SPYGLASS = "INTERACTIVE_TYPE_TOOLS_SPYGLASS";
        /// <summary>
        /// Nine ANIMALS_ keys are declared; BOAR and HOG are separate keys.
        /// </summary>
        public const string INTERACTIVE_TYPE_ANIMALS_SEAGULL = "INTERACTIVE_TYPE_ANIMALS_SEAGULL";
        public const string INTERACTIVE_TYPE_ANIMALS_BAT = "INTERACTIVE_TYPE_ANIMALS_BAT";
        public const string INTERACTIVE_TYPE_ANIMALS_FISH = "INTERACTIVE_TYPE_ANIMALS_FISH";
        public const string INTERACTIVE_TYPE_ANIMALS_CRAB = "INTERACTIVE_TYPE_ANIMALS_CRAB";
        public const string INTERACTIVE_TYPE_ANIMALS_STINGRAY = "INTERACTIVE_TYPE_ANIMALS_STINGRAY";
        public const string INTERACTIVE_TYPE_ANIMALS_SHARK = "INTERACTIVE_TYPE_ANIMALS_SHARK";
        public const string INTERACTIVE_TYPE_ANIMALS_BOAR = "INTERACTIVE_TYPE_ANIMALS_BOAR";
        public const string INTERACTIVE_TYPE_ANIMALS_HOG = "INTERACTIVE_TYPE_ANIMALS_HOG";
        public const string INTERACTIVE_TYPE_ANIMALS_SNAKE = "INTERACTIVE_TYPE_ANIMALS_SNAKE";
        /// <summary>
        /// The two EASTEREGG_ keys are the only ones with that group word, and each has a matching
        /// EASTEREGG_..._DESC key below.
        /// </summary>
        public const string INTERACTIVE_TYPE_EASTEREGG_WOLLIE = "INTERACTIVE_TYPE_EASTEREGG_WOLLIE";
        public const string INTERACTIVE_TYPE_EASTEREGG_DEADEX = "INTERACTIVE_TYPE_EASTEREGG_DEADEX";
        public const string INTERACTIVE_TYPE_TROPHY = "INTERACTIVE_TYPE_TROPHY";
        /// <summary>
        /// The three aircraft part keys pair with AIRCRAFT_ENGINE_PART_DESC,
        /// AIRCRAFT_PROPELLER_PART_DESC and AIRCRAFT_RUDDER_PART_DESC below, which drop
        /// INTERACTIVE_TYPE_ and add _DESC; unlike most types, these can be matched by that one
        /// change.
        /// </summary>
        public const string INTERACTIVE_TYPE_AIRCRAFT_ENGINE_PART = "INTERACTIVE_TYPE_AIRCRAFT_ENGINE_PART";
        public const string INTERACTIVE_TYPE_AIRCRAFT_RUDDER_PART = "INTERACTIVE_TYPE_AIRCRAFT_RUDDER_PART";
        public const string INTERACTIVE_TYPE_AIRCRAFT_PROPELLER_PART = "INTERACTIVE_TYPE_AIRCRAFT_PROPELLER_PART";

        /// <summary>
        /// The description keys carry their own group words, ANIMALS_, BUILDING_, CONTAINERS_,
        /// CRAFTING_ and so on, and do not start with INTERACTIVE_TYPE_.
        /// ANIMALS_GROUPER_RAGDOLL_DESC and ANIMALS_LIONFISH_DESC show that the words after the
        /// group can differ from the attribute and type keys.
        /// </summary>
        public const string ANIMALS_BAT_DESC = "ANIMALS_BAT_DESC";
        public const string ANIMALS_SEAGULL_DESC = "ANIMALS_SEAGULL_DESC";
        public const string ANIMALS_CRAB_DESC = "ANIMALS_CRAB_DESC";
        public const string ANIMALS_ARCHER_DESC = "ANIMALS_ARCHER_DESC";
        public const string ANIMALS_CLOWN_DESC = "ANIMALS_CLOWN_DESC";
        public const string ANIMALS_COD_DESC = "ANIMALS_COD_DESC";
        public const string ANIMALS_DISCUS_DESC = "ANIMALS_DISCUS_DESC";
        public const string ANIMALS_GROUPER_RAGDOLL_DESC = "ANIMALS_GROUPER_RAGDOLL_DESC";
        public const string ANIMALS_LIONFISH_DESC = "ANIMALS_LIONFISH_DESC";
        public const string ANIMALS_PILCHARD_DESC = "ANIMALS_PILCHARD_DESC";
        public const string ANIMALS_SARDINE_DESC = "ANIMALS_SARDINE_DESC";
        /// <summary>
        /// The BUILDING_ descriptions name materials such as bricks and tyres rather than building
        /// pieces, so they do not line up with the INTERACTIVE_TYPE_BUILDING_ keys.
        /// </summary>
        public const string BUILDING_BRICKS_DESC = "BUILDING_BRICKS_DESC";
        public const string BUILDING_BUOYBALL_DESC = "BUILDING_BUOYBALL_DESC";
        public const string BUILDING_SCRAP_CORRUGATED_DESC = "BUILDING_SCRAP_CORRUGATED_DESC";
        public const string BUILDING_SCRAP_PLANK_DESC = "BUILDING_SCRAP_PLANK_DESC";
        public const string BUILDING_TYRE_DESC = "BUILDING_TYRE_DESC";
        public const string CONTAINERS_CRATE_DESC = "CONTAINERS_CRATE_DESC";
        public const string CRAFTING_BED_DESC = "CRAFTING_BED_DESC";
        public const string CRAFTING_CLAY_DESC = "CRAFTING_CLAY_DESC";
        public const string CRAFTING_CLOTH_DESC = "CRAFTING_CLOTH_DESC";
        /// <summary>
        /// CRAFTING_DRIFTWOOD_STICK_DESC and CRAFTING_STICK_DESC are separate keys, the second
        /// being the tail of the first.
        /// </summary>
        public const string CRAFTING_DRIFTWOOD_STICK_DESC = "CRAFTING_DRIFTWOOD_STICK_DESC";
        public const string CRAFTING_FIRE_TORCH_DESC = "CRAFTING_FIRE_TORCH_DESC";
        public const string CRAFTING_KINDLING_DESC = "CRAFTING_KINDLING_DESC";
        public const string CRAFTING_LEATHER_DESC = "CRAFTING_LEATHER_DESC";
        public const string CRAFTING_LEAVES_FIBROUS_DESC = "CRAFTING_LEAVES_FIBROUS_DESC";
        public const string CRAFTING_PALM_FROND_DESC = "CRAFTING_PALM_FROND_DESC";
        /// <summary>
        /// The five CRAFTING_PART_ descriptions put PART before the kind (PART_ENGINE), while the
        /// type keys put it after (ENGINE_PART).
        /// </summary>
        public const string CRAFTING_PART_ELECTRICAL_DESC = "CRAFTING_PART_ELECTRICAL_DESC";
        public const string CRAFTING_PART_ENGINE_DESC = "CRAFTING_PART_ENGINE_DESC";
        public const string CRAFTING_PART_FILTER_DESC = "CRAFTING_PART_FILTER_DESC";
        public const string CRAFTING_PART_FUEL_DESC = "CRAFTING_PART_FUEL_DESC";
        public const string CRAFTING_PART_GYRO_DESC = "CRAFTING_PART_GYRO_DESC";
        public const string CRAFTING_RAWHIDE_DESC = "CRAFTING_RAWHIDE_DESC";
        public const string CRAFTING_ROCK_DESC = "CRAFTING_ROCK_DESC";
        public const string CRAFTING_ROPE_COIL_DESC = "CRAFTING_ROPE_COIL_DESC";
        public const string CRAFTING_STICK_DESC = "CRAFTING_STICK_DESC";
        public const string CRAFTING_STONE_TOOL_DESC = "CRAFTING_STONE_TOOL_DESC";
        public const string EASTEREGG_WOLLIE_DESC = "EASTEREGG_WOLLIE_DESC";
        public const string EASTEREGG_DEADEX_DESC = "EASTEREGG_DEADEX_DESC";
        public const string AIRCRAFT_ENGINE_PART_DESC = "AIRCRAFT_ENGINE_PART_DESC";
        public const string AIRCRAFT_PROPELLER_PART_DESC = "AIRCRAFT_PROPELLER_PART_DESC";
        public const string AIRCRAFT_RUDDER_PART_DESC = "AIRCRAFT_RUDDER_PART_DESC";
        /// <summary>
        /// The FARMING_ descriptions include the hoe, a tool, alongside plants; the group word here
        /// follows no rule visible in the other blocks.
        /// </summary>
        public const string FARMING_AJUGA_DESC = "FARMING_AJUGA_DESC";
        public const string FARMING_ALOE_VERA_FRUIT_DESC = "FARMING_ALOE_VERA_FRUIT_DESC";
        public const string FARMING_HOE_DESC = "FARMING_HOE_DESC";
        public const string FARMING_KURA_FRUIT_DESC = "FARMING_KURA_FRUIT_DESC";
        public const string FARMING_PIPI_DESC = "FARMING_PIPI_DESC";
        public const string FARMING_POTATO_DESC = "FARMING_POTATO_DESC";
        public const string FARMING_QUWAWA_DESC = "FARMING_QUWAWA_DESC";
        public const string FARMING_WAVULAVULA_DESC = "FARMING_WAVULAVULA_DESC";
        public const string FARMING_YUCCA_CUTTING_DESC = "FARMING_YUCCA_CUTTING_DESC";
        /// <summary>
        /// The coconut descriptions mirror the four coconut type keys plus a plain
        /// FOOD_COCONUT_DESC, and meat has SMALL, MEDIUM and LARGE descriptions where the type list
        /// has one FOOD_MEAT key.
        /// </summary>
        public const string FOOD_CAN_BEANS_DESC = "FOOD_CAN_BEANS_DESC";
        public const string FOOD_COCONUT_DESC = "FOOD_COCONUT_DESC";
        public const string FOOD_COCONUT_DRINKABLE_DESC = "FOOD_COCONUT_DRINKABLE_DESC";
        public const string FOOD_COCONUT_FLASK_DESC = "FOOD_COCONUT_FLASK_DESC";
        public const string FOOD_COCONUT_HALF_DESC = "FOOD_COCONUT_HALF_DESC";
        public const string FOOD_MEAT_LARGE_DESC = "FOOD_MEAT_LARGE_DESC";
        public const string FOOD_MEAT_MEDIUM_DESC = "FOOD_MEAT_MEDIUM_DESC";
        public const string FOOD_MEAT_SMALL_DESC = "FOOD_MEAT_SMALL_DESC";
        public const string FOOD_WATER_BOTTLE_DESC = "FOOD_WATER_BOTTLE_DESC";
        public const string FOOD_WATER_SKIN_DESC = "FOOD_WATER_SKIN_DESC";
        /// <summary>
        /// Seven medical descriptions are declared; several medical type keys, such as AJUGA and
        /// PIPI, have their descriptions under FARMING_ instead.
        /// </summary>
        public const string MEDICAL_BANDAGE_DESC = "MEDICAL_BANDAGE_DESC";
        public const string MEDICAL_ALOE_SALVE_DESC = "MEDICAL_ALOE_SALVE_DESC";
        public const string MEDICAL_ANTIDOTE_DESC = "MEDICAL_ANTIDOTE_DESC";
        public const string MEDICAL_BREATH_BOOST_DESC = "MEDICAL_BREATH_BOOST_DESC";
        public const string MEDICAL_GAUZE_DESC = "MEDICAL_GAUZE_DESC";
        public const string MEDICAL_REPELLENT_DESC = "MEDICAL_REPELLENT_DESC";
        public const string MEDICAL_SPLINT_DESC = "MEDICAL_SPLINT_DESC";
        /// <summary>
        /// Three trophy descriptions exist under MISSION_TROPHY_, singular MISSION where the
        /// mission keys above use MISSIONS_MISSION_.
        /// </summary>
        public const string MISSION_TROPHY_EEL_DESC = "MISSION_TROPHY_EEL_DESC";
        public const string MISSION_TROPHY_SHARK_DESC = "MISSION_TROPHY_SHARK_DESC";
        public const string MISSION_TROPHY_SQUID_DESC = "MISSION_TROPHY_SQUID_DESC";
        /// <summary>
        /// TOOLS_ descriptions split several type keys into variants, such as CRUDE and REFINED
        /// forms of the axe, hammer and spear.
        /// </summary>
        public const string TOOLS_BOBBER_DESC = "TOOLS_BOBBER_DESC";
        public const string TOOLS_COMPASS_DESC = "TOOLS_COMPASS_DESC";
        public const string TOOLS_DUCTTAPE_DESC = "TOOLS_DUCTTAPE_DESC";
        public const string TOOLS_FISHING_ROD_DESC = "TOOLS_FISHING_ROD_DESC";
        public const string TOOLS_FLARE_GUN_DESC = "TOOLS_FLARE_GUN_DESC";
        public const string TOOLS_FUEL_CAN_DESC = "TOOLS_FUEL_CAN_DESC";
        public const string TOOLS_LABELMAKER_DESC = "TOOLS_LABELMAKER_DESC";
        public const string TOOLS_LANTERN_DESC = "TOOLS_LANTERN_DESC";
        /// <summary>
        /// The MACHETTE spelling here differs from INTERACTIVE_TYPE_TOOLS_MACHETE above, and
        /// TOOLS_FUEL_CAN_DESC has no type key with FUEL_CAN; each key must be used as written.
        /// </summary>
        public const string TOOLS_MACHETTE_DESC = "TOOLS_MACHETTE_DESC";
        public const string TOOLS_AIRTANK_DESC = "TOOLS_AIRTANK_DESC";
        public const string TOOLS_ARROW_DESC = "TOOLS_ARROW_DESC";
        public const string TOOLS_CRUDE_AXE_DESC = "TOOLS_CRUDE_AXE_DESC";
        public const string TOOLS_CRUDE_BOW_DESC = "TOOLS_CRUDE_BOW_DESC";
        public const string TOOLS_CRUDE_HAMMER_DESC = "TOOLS_CRUDE_HAMMER_DESC";
        public const string TOOLS_CRUDE_SPEAR_DESC = "TOOLS_CRUDE_SPEAR_DESC";
        public const string TOOLS_FISHING_SPEAR_DESC = "TOOLS_FISHING_SPEAR_DESC";
        public const string TOOLS_REFINED_AXE_DESC = "TOOLS_REFINED_AXE_DESC";
        public const string TOOLS_REFINED_HAMMER_DESC = "TOOLS_REFINED_HAMMER_DESC";
        public const string TOOLS_REFINED_KNIFE_DESC = "TOOLS_REFINED_KNIFE_DESC";
        public const string TOOLS_REFINED_PICK_DESC = "TOOLS_REFINED_PICK_DESC";
        public const string TOOLS_REFINED_SPEAR_DESC = "TOOLS_REFINED_SPEAR_DESC";
        /// <summary>
        /// TOOLS_SPEARGUN_DESC has no SPEARGUN type key of its own, only
        /// INTERACTIVE_TYPE_TOOLS_SPEARGUN_ARROW, which matches TOOLS_SPEARGUN_ARROW_DESC below.
        /// </summary>
        public const string TOOLS_SPEARGUN_DESC = "TOOLS_SPEARGUN_DESC";
        public const string TOOLS_SPEARGUN_ARROW_DESC = "TOOLS_SPEARGUN_ARROW_DESC";
        public const string TOOLS_PADDLE_DESC = "TOOLS_PADDLE_DESC";
        public const string TOOLS_SPYGLASS_DESC = "TOOLS_SPYGLASS_DESC";
        public const string TOOLS_TORCH_DESC = "TOOLS_TORCH_DESC";

        //CraftingInteractable
        public const string WATER_STILL_COLLECTOR_NTF_EMPTY_DESC = "WATER_STILL_COLLECTOR_NTF_EMPTY_DESC";
        /// <summary>
        /// The collector has two NTF descriptions, EMPTY and FULL; the fuel still collector has
        /// none in this class.
        /// </summary>
        public const string WATER_STILL_COLLECTOR_NTF_FULL_DESC = "WATER_STILL_COLLECTOR_NTF_FULL_DESC";

        //AnchorInteractable
        public const string ANCHOR_NTF_CANT_DROP_HERE_DESC = "ANCHOR_NTF_CANT_DROP_HERE_DESC";

        //DeployableAnchor
        public const string SEA_ANCHOR_NTF_TOO_SHALLOW_DESC = "SEA_ANCHOR_NTF_TOO_SHALLOW_DESC";

        //BuildingInteractable
        public const string CONSTRUCTING_NTF_CANT_DESTROY_WITH_ATTACHED_DESC = "CONSTRUCTING_NTF_CANT_DESTROY_WITH_ATTACHED_DESC";
        /// <summary>
        /// Six constructing NTF keys split into four CANT_DESTROY reasons and two CANT_BUILD
        /// reasons.
        /// </summary>
        public const string CONSTRUCTING_NTF_CANT_DESTROY_ANOTHER_DEPENDS_DESC = "CONSTRUCTING_NTF_CANT_DESTROY_ANOTHER_DEPENDS_DESC";
        public const string CONSTRUCTING_NTF_CANT_DESTROY_SUPPORTS_BUILDINGS_DESC = "CONSTRUCTING_NTF_CANT_DESTROY_SUPPORTS_BUILDINGS_DESC";
        public const string CONSTRUCTING_NTF_CANT_DESTROY_SUPPORTS_DOOR_DESC = "CONSTRUCTING_NTF_CANT_DESTROY_SUPPORTS_DOOR_DESC";
        public const string CONSTRUCTING_NTF_CANT_BUILD_TOO_CLOSE_DESC = "CONSTRUCTING_NTF_CANT_BUILD_TOO_CLOSE_DESC";
        public const string CONSTRUCTING_NTF_CANT_BUILD_IN_WAY_DESC = "CONSTRUCTING_NTF_CANT_BUILD_IN_WAY_DESC";

        //InventoryHotKeys
        public const string HOTKEYS_NTF_NEW_SLOTS_UNLOCKED_DESC = "HOTKEYS_NTF_NEW_SLOTS_UNLOCKED_DESC";

        //RaftContainer
        public const string RAFT_NTF_LOST_AT_SEA_DESC = "RAFT_NTF_LOST_AT_SEA_DESC";

        //TrapInteractable
        public const string TRAP_BIRD_NTF_CAUGHT_BIRD_DESC = "TRAP_BIRD_NTF_CAUGHT_BIRD_DESC";
        /// <summary>
        /// The bird trap has one catch key; the fish trap has a catch key and a CANT_SET_HERE key.
        /// </summary>
        public const string TRAP_FISH_NTF_CAUGHT_FISH_DESC = "TRAP_FISH_NTF_CAUGHT_FISH_DESC";
        public const string TRAP_FISH_NTF_CANT_SET_HERE_DESC = "TRAP_FISH_NTF_CANT_SET_HERE_DESC";

        //BedInteractable
        public const string BED_NTF_CANT_SLEEP_APART_DESC = "BED_NTF_CANT_SLEEP_APART_DESC";
        /// <summary>
        /// All bed NTF keys end in _DESC except BED_NTF_CANT_SLEEP_NIGHT, so appending _DESC to a
        /// reason does not always give the key.
        /// </summary>
        public const string BED_NTF_CANT_SLEEP_DESC = "BED_NTF_CANT_SLEEP_DESC";
        public const string BED_NTF_CANT_SLEEP_NIGHT = "BED_NTF_CANT_SLEEP_NIGHT";
        public const string BED_NTF_CANT_SLEEP_UNDERWATER_DESC = "BED_NTF_CANT_SLEEP_UNDERWATER_DESC";
        public const string BED_NTF_CANT_SAVE_DESC = "BED_NTF_CANT_SAVE_DESC";
        public const string BED_NTF_SAVED_DESC = "BED_NTF_SAVED_DESC";

        //FishingRodInteractable
        public const string FISHING_ROD_NTF_FISH_GOT_AWAY_DESC = "FISHING_ROD_NTF_FISH_GOT_AWAY_DESC";
        /// <summary>
        /// Three fishing outcomes are declared; FISHING_ROD_NTF_CAUGHT_FISH_DESC is a different
        /// string from TRAP_FISH_NTF_CAUGHT_FISH_DESC.
        /// </summary>
        public const string FISHING_ROD_NTF_LINE_SNAPPED_DESC = "FISHING_ROD_NTF_LINE_SNAPPED_DESC";
        public const string FISHING_ROD_NTF_CAUGHT_FISH_DESC = "FISHING_ROD_NTF_CAUGHT_FISH_DESC";

        //FireLighter
        public const string FIRE_LIGHTER_NTF_OUT_OF_FUEL_DESC = "FIRE_LIGHTER_NTF_OUT_OF_FUEL_DESC";
        /// <summary>
        /// FIRE_LIGHTER_NTF_PRESS_TO_LIGHT ends without _DESC, unlike the out-of-fuel key beside
        /// it.
        /// </summary>
        public const string FIRE_LIGHTER_NTF_PRESS_TO_LIGHT = "FIRE_LIGHTER_NTF_PRESS_TO_LIGHT";

        //ToolSkinner
        public const string SKINNER_NTF_NO_ROOM_FOR_REWARD = "SKINNER_NTF_NO_ROOM_FOR_REWARD";

        //Objects/UI
        //Game Objects/UI/LabelMakerDialogBox
        public const string LABELMAKER_DB_TITLE = "LABELMAKER_DB_TITLE";

        //GameObjects/UI/Dialog Boxes/BedDialogBox
        public const string BED_DB_SLEEP_TITLE = "BED_DB_SLEEP_TITLE";
        /// <summary>
        /// The bed dialog has two title groups, SLEEP and SAVE, and three buttons;
        /// BED_DB_BUTTON_CANCEL and BED_DB_BUTTON_SAVE are separate from BUTTON_CANCEL and
        /// TEXT_SAVE.
        /// </summary>
        public const string BED_DB_SLEEP_SAVE_DESC = "BED_DB_SLEEP_SAVE_DESC";
        public const string BED_DB_BUTTON_SLEEP = "BED_DB_BUTTON_SLEEP";
        public const string BED_DB_BUTTON_SAVE = "BED_DB_BUTTON_SAVE";
        public const string BED_DB_BUTTON_CANCEL = "BED_DB_BUTTON_CANCEL";
        public const string BED_DB_SAVE_TITLE = "BED_DB_SAVE_TITLE";
        public const string BED_DB_SAVE_DESC = "BED_DB_SAVE_DESC";

        //GameObject/Items/Backpacks
        public const string ITEM_DISPLAY_NAME_TOOL_BELT = "ITEM_DISPLAY_NAME_TOOL_BELT";
        /// <summary>
        /// The tool belt has a plain key and pouches 1 to 3; no pouch 0 or 4 exists.
        /// </summary>
        public const string ITEM_DISPLAY_NAME_TOOL_BELT_POUCH_1 = "ITEM_DISPLAY_NAME_TOOL_BELT_POUCH_1";
        public const string ITEM_DISPLAY_NAME_TOOL_BELT_POUCH_2 = "ITEM_DISPLAY_NAME_TOOL_BELT_POUCH_2";
        public const string ITEM_DISPLAY_NAME_TOOL_BELT_POUCH_3 = "ITEM_DISPLAY_NAME_TOOL_BELT_POUCH_3";

        //GameObject/Buildings/Raft/Container
        public const string ITEM_DISPLAY_NAME_RAFT_STORAGE = "ITEM_DISPLAY_NAME_RAFT_STORAGE";

        //GameObject/Buildings/Raft/SeaAnchor
        public const string ITEM_DISPLAY_NAME_RAFT_SEA_ANCHOR = "ITEM_DISPLAY_NAME_RAFT_SEA_ANCHOR";

        //GameObject/Fish Schools/<type>/School
        public const string FISH_GROUP_DISPLAY_NAME_ARCHER = "FISH_GROUP_DISPLAY_NAME_ARCHER";
        /// <summary>
        /// Seven fish group names are declared. GIANT_GROUPER and LIONFISH are longer than the
        /// ATTRIBUTE_TYPE_ names GROUPER and LION.
        /// </summary>
        public const string FISH_GROUP_DISPLAY_NAME_CLOWN = "FISH_GROUP_DISPLAY_NAME_CLOWN";
        public const string FISH_GROUP_DISPLAY_NAME_COD = "FISH_GROUP_DISPLAY_NAME_COD";
        public const string FISH_GROUP_DISPLAY_NAME_DISCUS = "FISH_GROUP_DISPLAY_NAME_DISCUS";
        public const string FISH_GROUP_DISPLAY_NAME_LIONFISH = "FISH_GROUP_DISPLAY_NAME_LIONFISH";
        public const string FISH_GROUP_DISPLAY_NAME_SARDINE = "FISH_GROUP_DISPLAY_NAME_SARDINE";
        public const string FISH_GROUP_DISPLAY_NAME_GIANT_GROUPER = "FISH_GROUP_DISPLAY_NAME_GIANT_GROUPER";

        //Game Objects/Item Types/*/<itemtype> (Crafted, Farming, Fish, Food, Medical, Tools)
        public const string ITEM_DISPLAY_NAME_PREFIX_EMPTY = "ITEM_DISPLAY_NAME_PREFIX_EMPTY";
        /// <summary>
        /// Four display name prefixes are declared, EMPTY, COOKED, SMOKED and SPOILED, as keys in
        /// their own right.
        /// </summary>
        public const string ITEM_DISPLAY_NAME_PREFIX_COOKED = "ITEM_DISPLAY_NAME_PREFIX_COOKED";
        public const string ITEM_DISPLAY_NAME_PREFIX_SMOKED = "ITEM_DISPLAY_NAME_PREFIX_SMOKED";
        public const string ITEM_DISPLAY_NAME_PREFIX_SPOILED = "ITEM_DISPLAY_NAME_PREFIX_SPOILED";

        /// <summary>
        /// Five classification keys follow. ITEM_DISPLAY_CLASSIFICATION_TOOL is separate from the
        /// storage and backpack classification keys declared earlier.
        /// </summary>
        public const string ITEM_DISPLAY_CLASSIFICATION_TOOL = "ITEM_DISPLAY_CLASSIFICATION_TOOL";
        public const string ITEM_DISPLAY_CLASSIFICATION_CRAFTABLE = "ITEM_DISPLAY_CLASSIFICATION_CRAFTABLE";
        public const string ITEM_DISPLAY_CLASSIFICATION_MEDICAL = "ITEM_DISPLAY_CLASSIFICATION_MEDICAL";
        public const string ITEM_DISPLAY_CLASSIFICATION_FOOD = "ITEM_DISPLAY_CLASSIFICATION_FOOD";
        public const string ITEM_DISPLAY_CLASSIFICATION_AWESOME = "ITEM_DISPLAY_CLASSIFICATION_AWESOME";
        /// <summary>
        /// The health labels share the ITEM_DISPLAY_HEALTH_ prefix and end in LABEL; DOSE and DOSES
        /// differ only by a final S, like DAY and DAYS on the game over screen.
        /// </summary>
        public const string ITEM_DISPLAY_HEALTH_LABEL = "ITEM_DISPLAY_HEALTH_LABEL";
        public const string ITEM_DISPLAY_HEALTH_INVINCIBLE_LABEL = "ITEM_DISPLAY_HEALTH_INVINCIBLE_LABEL";
        public const string ITEM_DISPLAY_HEALTH_SERVINGS_LABEL = "ITEM_DISPLAY_HEALTH_SERVINGS_LABEL";
        public const string ITEM_DISPLAY_HEALTH_FUEL_LABEL = "ITEM_DISPLAY_HEALTH_FUEL_LABEL";
        public const string ITEM_DISPLAY_HEALTH_DOSE_LABEL = "ITEM_DISPLAY_HEALTH_DOSE_LABEL";
        public const string ITEM_DISPLAY_HEALTH_DOSES_LABEL = "ITEM_DISPLAY_HEALTH_DOSES_LABEL";
        public const string ITEM_DISPLAY_DURABILITY_LABEL = "ITEM_DISPLAY_DURABILITY_LABEL";
        /// <summary>
        /// Seven meat provenance keys exist, including OTHER; the animal words match the ANIMALS_
        /// type keys only for CRAB, BOAR, SNAKE, SEAGULL and BAT.
        /// </summary>
        public const string ITEM_MEAT_PROVENANCE_OTHER = "ITEM_MEAT_PROVENANCE_OTHER";
        public const string ITEM_MEAT_PROVENANCE_FISH = "ITEM_MEAT_PROVENANCE_FISH";
        public const string ITEM_MEAT_PROVENANCE_CRAB = "ITEM_MEAT_PROVENANCE_CRAB";
        public const string ITEM_MEAT_PROVENANCE_BOAR = "ITEM_MEAT_PROVENANCE_BOAR";
        public const string ITEM_MEAT_PROVENANCE_SNAKE = "ITEM_MEAT_PROVENANCE_SNAKE";
        public const string ITEM_MEAT_PROVENANCE_SEAGULL = "ITEM_MEAT_PROVENANCE_SEAGULL";
        public const string ITEM_MEAT_PROVENANCE_BAT = "ITEM_MEAT_PROVENANCE_BAT";

        //Player/Input
        public const string PLAYER_ACTION_SENTENCE = "PLAYER_ACTION_SENTENCE";
        /// <summary>
        /// The player action keys include SENTENCE and PREPOSITION alongside verbs; how they are
        /// combined is not shown in this class.
        /// </summary>
        public const string PLAYER_ACTION_PREPOSITION = "PLAYER_ACTION_PREPOSITION";
        public const string PLAYER_ACTION_PRESS = "PLAYER_ACTION_PRESS";
        public const string PLAYER_ACTION_HOLD = "PLAYER_ACTION_HOLD";
        public const string PLAYER_ACTION_CLICK = "PLAYER_ACTION_CLICK";
        public const string PLAYER_ACTION_PICK_UP = "PLAYER_ACTION_PICK_UP";
        public const string PLAYER_ACTION_DROP = "PLAYER_ACTION_DROP";
        public const string PLAYER_ACTION_CLIMB = "PLAYER_ACTION_CLIMB";
        public const string PLAYER_ACTION_CONTINUE = "PLAYER_ACTION_CONTINUE";

        //Player/Interaction
        public const string ITEM_INTERACTION_DESCRIPTION_INTERACT = "ITEM_INTERACTION_DESCRIPTION_INTERACT";
        public const string ITEM_INTERACTION_DESCRIPTION_SLEEP_SAVE = "ITEM_INTERACTION_DESCRIPTION_SLEEP_SAVE";
        public const string ITEM_INTERACTION_DESCRIPTION_OPEN = "ITEM_INTERACTION_DESCRIPTION_OPEN";
        public const string ITEM_INTERACTION_DESCRIPTION_CLOSE = "ITEM_INTERACTION_DESCRIPTION_CLOSE";
        public const string ITEM_INTERACTION_DESCRIPTION_CLEAR = "ITEM_INTERACTION_DESCRIPTION_CLEAR";
        public const string ITEM_INTERACTION_DESCRIPTION_WATER = "ITEM_INTERACTION_DESCRIPTION_WATER";
        public const string ITEM_INTERACTION_DESCRIPTION_PLANT = "ITEM_INTERACTION_DESCRIPTION_PLANT";
        public const string ITEM_INTERACTION_DESCRIPTION_TURN_ON = "ITEM_INTERACTION_DESCRIPTION_TURN_ON";
        public const string ITEM_INTERACTION_DESCRIPTION_TURN_OFF = "ITEM_INTERACTION_DESCRIPTION_TURN_OFF";
        public const string ITEM_INTERACTION_DESCRIPTION_STOP_RIDING = "ITEM_INTERACTION_DESCRIPTION_STOP_RIDING";
        public const string ITEM_INTERACTION_DESCRIPTION_RIDE_ALONG = "ITEM_INTERACTION_DESCRIPTION_RIDE_ALONG";
        public const string ITEM_INTERACTION_DESCRIPTION_OPERATE = "ITEM_INTERACTION_DESCRIPTION_OPERATE";
        public const string ITEM_INTERACTION_DESCRIPTION_REVIVE = "ITEM_INTERACTION_DESCRIPTION_REVIVE";
        public const string ITEM_INTERACTION_DESCRIPTION_EXTINGUISH = "ITEM_INTERACTION_DESCRIPTION_EXTINGUISH";
        public const string ITEM_INTERACTION_DESCRIPTION_COLLECT = "ITEM_INTERACTION_DESCRIPTION_COLLECT";
        public const string ITEM_INTERACTION_DESCRIPTION_DISMANTLE = "ITEM_INTERACTION_DESCRIPTION_DISMANTLE";
        public const string ITEM_INTERACTION_DESCRIPTION_SET = "ITEM_INTERACTION_DESCRIPTION_SET";
        public const string ITEM_INTERACTION_DESCRIPTION_DRINK = "ITEM_INTERACTION_DESCRIPTION_DRINK";
        public const string ITEM_INTERACTION_DESCRIPTION_REFILL = "ITEM_INTERACTION_DESCRIPTION_REFILL";
        public const string ITEM_INTERACTION_DESCRIPTION_DROP = "ITEM_INTERACTION_DESCRIPTION_DROP";
        public const string ITEM_INTERACTION_DESCRIPTION_ATTACH = "ITEM_INTERACTION_DESCRIPTION_ATTACH";
        public const string ITEM_INTERACTION_DESCRIPTION_DETACH = "ITEM_INTERACTION_DESCRIPTION_DETACH";
        public const string ITEM_INTERACTION_DESCRIPTION_ADD_MASH = "ITEM_INTERACTION_DESCRIPTION_ADD_MASH";
        public const string ITEM_INTERACTION_DESCRIPTION_ADD_FIBRE = "ITEM_INTERACTION_DESCRIPTION_ADD_FIBRE";
        public const string ITEM_INTERACTION_DESCRIPTION_LOWER = "ITEM_INTERACTION_DESCRIPTION_LOWER";
        public const string ITEM_INTERACTION_DESCRIPTION_RAISE = "ITEM_INTERACTION_DESCRIPTION_RAISE";
        public const string ITEM_INTERACTION_DESCRIPTION_LIGHT = "ITEM_INTERACTION_DESCRIPTION_LIGHT";
        public const string ITEM_INTERACTION_DESCRIPTION_SKIN = "ITEM_INTERACTION_DESCRIPTION_SKIN";
        public const string ITEM_INTERACTION_DESCRIPTION_IGNITE = "ITEM_INTERACTION_DESCRIPTION_IGNITE";
        /// <summary>
        /// START_ENGINE and STOP_ENGINE here are separate from
        /// AIRCRAFT_COCKPIT_INTERACTION_DESCRIPTION_START_ENGINE further down.
        /// </summary>
        public const string ITEM_INTERACTION_DESCRIPTION_START_ENGINE = "ITEM_INTERACTION_DESCRIPTION_START_ENGINE";
        public const string ITEM_INTERACTION_DESCRIPTION_STOP_ENGINE = "ITEM_INTERACTION_DESCRIPTION_STOP_ENGINE";

        /// <summary>
        /// REFUEL is declared after a blank line but belongs to the same
        /// ITEM_INTERACTION_DESCRIPTION_ family.
        /// </summary>
        public const string ITEM_INTERACTION_DESCRIPTION_REFUEL = "ITEM_INTERACTION_DESCRIPTION_REFUEL";

        /// <summary>
        /// RETRIEVE and DEPLOY close the interaction family, again after a blank line.
        /// </summary>
        public const string ITEM_INTERACTION_DESCRIPTION_RETRIEVE = "ITEM_INTERACTION_DESCRIPTION_RETRIEVE";
        public const string ITEM_INTERACTION_DESCRIPTION_DEPLOY = "ITEM_INTERACTION_DESCRIPTION_DEPLOY";

        /// <summary>
        /// This is the only key with the ITEM_USING_DESCRIPTION_ prefix.
        /// </summary>
        public const string ITEM_USING_DESCRIPTION_USE = "ITEM_USING_DESCRIPTION_USE";

        /// <summary>
        /// The intro objective key uses INTRO_OBJECTIVE_, distinct from the numbered
        /// TUTORIAL_OBJECTIVE_ and AIRCRAFT_OBJECTIVE_ series.
        /// </summary>
        public const string INTRO_OBJECTIVE_GET_TO_LIFERAFT_DESC = "INTRO_OBJECTIVE_GET_TO_LIFERAFT_DESC";

        // Tutorial Objectives
        public const string TUTORIAL_OBJECTIVE_1_DESC = "TUTORIAL_OBJECTIVE_1_DESC";
        /// <summary>
        /// Tutorial objectives run from 1 to 29 without gaps, with the number placed before _DESC;
        /// the class has no builder that takes an index.
        /// </summary>
        public const string TUTORIAL_OBJECTIVE_2_DESC = "TUTORIAL_OBJECTIVE_2_DESC";
        public const string TUTORIAL_OBJECTIVE_3_DESC = "TUTORIAL_OBJECTIVE_3_DESC";
        public const string TUTORIAL_OBJECTIVE_4_DESC = "TUTORIAL_OBJECTIVE_4_DESC";
        public const string TUTORIAL_OBJECTIVE_5_DESC = "TUTORIAL_OBJECTIVE_5_DESC";
        public const string TUTORIAL_OBJECTIVE_6_DESC = "TUTORIAL_OBJECTIVE_6_DESC";
        public const string TUTORIAL_OBJECTIVE_7_DESC = "TUTORIAL_OBJECTIVE_7_DESC";
        public const string TUTORIAL_OBJECTIVE_8_DESC = "TUTORIAL_OBJECTIVE_8_DESC";
        public const string TUTORIAL_OBJECTIVE_9_DESC = "TUTORIAL_OBJECTIVE_9_DESC";
        public const string TUTORIAL_OBJECTIVE_10_DESC = "TUTORIAL_OBJECTIVE_10_DESC";
        public const string TUTORIAL_OBJECTIVE_11_DESC = "TUTORIAL_OBJECTIVE_11_DESC";
        public const string TUTORIAL_OBJECTIVE_12_DESC = "TUTORIAL_OBJECTIVE_12_DESC";
        public const string TUTORIAL_OBJECTIVE_13_DESC = "TUTORIAL_OBJECTIVE_13_DESC";
        public const string TUTORIAL_OBJECTIVE_14_DESC = "TUTORIAL_OBJECTIVE_14_DESC";
        public const string TUTORIAL_OBJECTIVE_15_DESC = "TUTORIAL_OBJECTIVE_15_DESC";
        public const string TUTORIAL_OBJECTIVE_16_DESC = "TUTORIAL_OBJECTIVE_16_DESC";
        public const string TUTORIAL_OBJECTIVE_17_DESC = "TUTORIAL_OBJECTIVE_17_DESC";
        public const string TUTORIAL_OBJECTIVE_18_DESC = "TUTORIAL_OBJECTIVE_18_DESC";
        public const string TUTORIAL_OBJECTIVE_19_DESC = "TUTORIAL_OBJECTIVE_19_DESC";
        public const string TUTORIAL_OBJECTIVE_20_DESC = "TUTORIAL_OBJECTIVE_20_DESC";
        public const string TUTORIAL_OBJECTIVE_21_DESC = "TUTORIAL_OBJECTIVE_21_DESC";
        public const string TUTORIAL_OBJECTIVE_22_DESC = "TUTORIAL_OBJECTIVE_22_DESC";
        public const string TUTORIAL_OBJECTIVE_23_DESC = "TUTORIAL_OBJECTIVE_23_DESC";
        public const string TUTORIAL_OBJECTIVE_24_DESC = "TUTORIAL_OBJECTIVE_24_DESC";
        public const string TUTORIAL_OBJECTIVE_25_DESC = "TUTORIAL_OBJECTIVE_25_DESC";
        public const string TUTORIAL_OBJECTIVE_26_DESC = "TUTORIAL_OBJECTIVE_26_DESC";
        public const string TUTORIAL_OBJECTIVE_27_DESC = "TUTORIAL_OBJECTIVE_27_DESC";
        public const string TUTORIAL_OBJECTIVE_28_DESC = "TUTORIAL_OBJECTIVE_28_DESC";
        public const string TUTORIAL_OBJECTIVE_29_DESC = "TUTORIAL_OBJECTIVE_29_DESC";

        // Tutorial Sequences
        public const string TUTORIAL_SEQUENCE_1_TITLE = "TUTORIAL_SEQUENCE_1_TITLE";
        /// <summary>
        /// Tutorial sequences run from 1 to 16 without gaps and end in _TITLE; nothing here ties a
        /// sequence number to any objective number.
        /// </summary>
        public const string TUTORIAL_SEQUENCE_2_TITLE = "TUTORIAL_SEQUENCE_2_TITLE";
        public const string TUTORIAL_SEQUENCE_3_TITLE = "TUTORIAL_SEQUENCE_3_TITLE";
        public const string TUTORIAL_SEQUENCE_4_TITLE = "TUTORIAL_SEQUENCE_4_TITLE";
        public const string TUTORIAL_SEQUENCE_5_TITLE = "TUTORIAL_SEQUENCE_5_TITLE";
        public const string TUTORIAL_SEQUENCE_6_TITLE = "TUTORIAL_SEQUENCE_6_TITLE";
        public const string TUTORIAL_SEQUENCE_7_TITLE = "TUTORIAL_SEQUENCE_7_TITLE";
        public const string TUTORIAL_SEQUENCE_8_TITLE = "TUTORIAL_SEQUENCE_8_TITLE";
        public const string TUTORIAL_SEQUENCE_9_TITLE = "TUTORIAL_SEQUENCE_9_TITLE";
        public const string TUTORIAL_SEQUENCE_10_TITLE = "TUTORIAL_SEQUENCE_10_TITLE";
        public const string TUTORIAL_SEQUENCE_11_TITLE = "TUTORIAL_SEQUENCE_11_TITLE";
        public const string TUTORIAL_SEQUENCE_12_TITLE = "TUTORIAL_SEQUENCE_12_TITLE";
        public const string TUTORIAL_SEQUENCE_13_TITLE = "TUTORIAL_SEQUENCE_13_TITLE";
        public const string TUTORIAL_SEQUENCE_14_TITLE = "TUTORIAL_SEQUENCE_14_TITLE";
        public const string TUTORIAL_SEQUENCE_15_TITLE = "TUTORIAL_SEQUENCE_15_TITLE";
        public const string TUTORIAL_SEQUENCE_16_TITLE = "TUTORIAL_SEQUENCE_16_TITLE";

        // Aircraft
        public const string AIRCRAFT_STATION_DISPLAY_NAME_REPAIR_ENGINE = "AIRCRAFT_STATION_DISPLAY_NAME_REPAIR_ENGINE";
        /// <summary>
        /// The seven station display names share AIRCRAFT_STATION_DISPLAY_NAME_, three of them
        /// starting with REPAIR_.
        /// </summary>
        public const string AIRCRAFT_STATION_DISPLAY_NAME_REPAIR_PROPELLER = "AIRCRAFT_STATION_DISPLAY_NAME_REPAIR_PROPELLER";
        public const string AIRCRAFT_STATION_DISPLAY_NAME_REPAIR_RUDDER = "AIRCRAFT_STATION_DISPLAY_NAME_REPAIR_RUDDER";
        public const string AIRCRAFT_STATION_DISPLAY_NAME_AIRCRAFT = "AIRCRAFT_STATION_DISPLAY_NAME_AIRCRAFT";
        public const string AIRCRAFT_STATION_DISPLAY_NAME_FOOD = "AIRCRAFT_STATION_DISPLAY_NAME_FOOD";
        public const string AIRCRAFT_STATION_DISPLAY_NAME_FUEL = "AIRCRAFT_STATION_DISPLAY_NAME_FUEL";
        public const string AIRCRAFT_STATION_DISPLAY_NAME_WATER = "AIRCRAFT_STATION_DISPLAY_NAME_WATER";
        /// <summary>
        /// Aircraft objectives run from 1 to 6 and then GO_HOME. AIRCRAFT_OBJECTIVE_GO_HOME is a
        /// different string from AIRCRAFT_INTERACTION_DESCRIPTION_GO_HOME below.
        /// </summary>
        public const string AIRCRAFT_OBJECTIVE_1 = "AIRCRAFT_OBJECTIVE_1";
        public const string AIRCRAFT_OBJECTIVE_2 = "AIRCRAFT_OBJECTIVE_2";
        public const string AIRCRAFT_OBJECTIVE_3 = "AIRCRAFT_OBJECTIVE_3";
        public const string AIRCRAFT_OBJECTIVE_4 = "AIRCRAFT_OBJECTIVE_4";
        public const string AIRCRAFT_OBJECTIVE_5 = "AIRCRAFT_OBJECTIVE_5";
        public const string AIRCRAFT_OBJECTIVE_6 = "AIRCRAFT_OBJECTIVE_6";
        public const string AIRCRAFT_OBJECTIVE_GO_HOME = "AIRCRAFT_OBJECTIVE_GO_HOME";
        public const string AIRCRAFT_INTERACTION_DESCRIPTION_GO_HOME = "AIRCRAFT_INTERACTION_DESCRIPTION_GO_HOME";
        /// <summary>
        /// Each refiller key has its own word before INTERACTION_DESCRIPTION_, FUEL, FOOD, WATER or
        /// PART, so they do not share a single prefix with the other interaction keys.
        /// </summary>
        public const string AIRCRAFT_FUEL_REFILLER_INTERACTION_DESCRIPTION_REFILL_PLANE = "AIRCRAFT_FUEL_REFILLER_INTERACTION_DESCRIPTION_REFILL_PLANE";
        public const string AIRCRAFT_FOOD_REFILLER_INTERACTION_DESCRIPTION_STOCK_FOOD = "AIRCRAFT_FOOD_REFILLER_INTERACTION_DESCRIPTION_STOCK_FOOD";
        public const string AIRCRAFT_WATER_REFILLER_INTERACTION_DESCRIPTION_STOCK_WATER = "AIRCRAFT_WATER_REFILLER_INTERACTION_DESCRIPTION_STOCK_WATER";
        public const string AIRCRAFT_PART_REFILLER_INTERACTION_DESCRIPTION_FIX = "AIRCRAFT_PART_REFILLER_INTERACTION_DESCRIPTION_FIX";
        /// <summary>
        /// The aircraft dialog has a GO_HOME TITLE and DESC and three buttons;
        /// AIRCRAFT_DB_BUTTON_YES is separate from BUTTON_YES.
        /// </summary>
        public const string AIRCRAFT_DB_GO_HOME_TITLE = "AIRCRAFT_DB_GO_HOME_TITLE";
        public const string AIRCRAFT_DB_GO_HOME_DESC = "AIRCRAFT_DB_GO_HOME_DESC";
        public const string AIRCRAFT_DB_BUTTON_YES = "AIRCRAFT_DB_BUTTON_YES";
        public const string AIRCRAFT_DB_BUTTON_SAVE = "AIRCRAFT_DB_BUTTON_SAVE";
        public const string AIRCRAFT_DB_BUTTON_NO_SCARED = "AIRCRAFT_DB_BUTTON_NO_SCARED";
        /// <summary>
        /// Six cockpit interaction keys are declared, each starting with
        /// AIRCRAFT_COCKPIT_INTERACTION_DESCRIPTION_.
        /// </summary>
        public const string AIRCRAFT_COCKPIT_INTERACTION_DESCRIPTION_CHECK_SYSTEMS = "AIRCRAFT_COCKPIT_INTERACTION_DESCRIPTION_CHECK_SYSTEMS";
        public const string AIRCRAFT_COCKPIT_INTERACTION_DESCRIPTION_START_ENGINE = "AIRCRAFT_COCKPIT_INTERACTION_DESCRIPTION_START_ENGINE";
        public const string AIRCRAFT_COCKPIT_INTERACTION_DESCRIPTION_CLOSE_COCKPIT = "AIRCRAFT_COCKPIT_INTERACTION_DESCRIPTION_CLOSE_COCKPIT";
        public const string AIRCRAFT_COCKPIT_INTERACTION_DESCRIPTION_ENGAGE_RAIL = "AIRCRAFT_COCKPIT_INTERACTION_DESCRIPTION_ENGAGE_RAIL";
        public const string AIRCRAFT_COCKPIT_INTERACTION_DESCRIPTION_THROTTLE_ENGINE = "AIRCRAFT_COCKPIT_INTERACTION_DESCRIPTION_THROTTLE_ENGINE";
        public const string AIRCRAFT_COCKPIT_INTERACTION_DESCRIPTION_LAUNCH = "AIRCRAFT_COCKPIT_INTERACTION_DESCRIPTION_LAUNCH";
        /// <summary>
        /// The first aircraft NTF key has no _DESC ending, while the six after it all end in _DESC.
        /// </summary>
        public const string AIRCRAFT_NTF_THIS_COULD_BE_MY_ESCAPE = "AIRCRAFT_NTF_THIS_COULD_BE_MY_ESCAPE";
        public const string AIRCRAFT_NTF_WAIT_WEATHER_DESC = "AIRCRAFT_NTF_WAIT_WEATHER_DESC";
        public const string AIRCRAFT_NTF_EAT_BEFORE_LEAVE_DESC = "AIRCRAFT_NTF_EAT_BEFORE_LEAVE_DESC";
        public const string AIRCRAFT_NTF_DRINK_BEFORE_LEAVE_DESC = "AIRCRAFT_NTF_DRINK_BEFORE_LEAVE_DESC";
        public const string AIRCRAFT_NTF_FIX_BROKEN_BONES_DESC = "AIRCRAFT_NTF_FIX_BROKEN_BONES_DESC";
        public const string AIRCRAFT_NTF_FIX_BLEEDING_DESC = "AIRCRAFT_NTF_FIX_BLEEDING_DESC";
        public const string AIRCRAFT_NTF_CURE_POISON_DESC = "AIRCRAFT_NTF_CURE_POISON_DESC";
        /// <summary>
        /// DYNAMIC is an ordinary constant whose value, like every other, repeats its name; it has
        /// no prefix tying it to a group.
        /// </summary>
        public const string DYNAMIC = "DYNAMIC";
        /// <summary>
        /// This is the last key in the class. New keys can go anywhere in the body, since
        /// declaration order has no effect, but keeping each value equal to its name preserves the
        /// pattern every other constant follows.
        /// </summary>
        public const string AIRCRAFT_TEXT_SCREEN_LABEL_THREE_HOURS_LATER = "AIRCRAFT_TEXT_SCREEN_LABEL_THREE_HOURS_LATER";

    }
}
