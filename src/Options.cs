/*
 * Holds the game's option sections in static fields and writes them to, and reads them from, a
 * single JSON options file. Save raises PreSave, builds one object with a Version string and the
 * General, Graphics, Input and Audio sections, writes it, then raises Saved. Load replaces each
 * section present in the file with a fresh instance filled through TryLoad, logs a missing or
 * unreadable section and carries on, then raises Loaded with the whole root object. CustomSettings
 * is neither written nor read by Save and Load.
 */
using System;
using System.IO;
using Prinelix;
using Prinelix.Serialization;
using Prinelix.Serialization.Json;
using UnityEngine;

public static class Options {
    public static GeneralSettings GeneralSettings { get { return _generalSettings; } }
    public static GraphicsSettings GraphicsSettings { get { return _graphicsSettings; } set { _graphicsSettings = value; } }
    public static AudioSettings AudioSettings { get { return _audioSettings; } }
    public static InputSettings InputSettings { get { return _inputSettings; } set { _inputSettings = value; } }
    public static CustomSettings CustomSettings { get { return _customSettings; } set { _customSettings = value; } }
    /// <summary>
    /// Stays a default Version until Load parses the file's Version string.
    /// </summary>
    public static Version Version { get { return _version; } }
    
    private static GeneralSettings _generalSettings = new GeneralSettings();
    /// <summary>
    /// Starts as a copy of the MEDIUM preset, which is kept when no file loads or the file has no
    /// Graphics section.
    /// </summary>
    private static GraphicsSettings _graphicsSettings = GraphicsPreset.MEDIUM;
    private static AudioSettings _audioSettings = new AudioSettings();
    private static InputSettings _inputSettings = new InputSettings();
    private static CustomSettings _customSettings = new CustomSettings();
    private static Version _version = new Version();

    public static event Action PreSave;
    public static event Action Saved;
    public static event Action<JObject> Loaded;

    /// <summary>
    /// Static classes cannot have a finalizer, so this held instance supplies one; when the runtime
    /// finalizes it, Unload clears all three event lists.
    /// </summary>
    private static readonly OptionsFinalizer _finalizer = new OptionsFinalizer();

    sealed class OptionsFinalizer {
        ~OptionsFinalizer() {
            Unload();
        }
    }

    private static void Unload() {
        PreSave = null;
        Saved = null;
        Loaded = null;
    }

    public static void Save() {
        // Handlers run before any section is serialized, so changes they make to the settings are
        // written.
        if (PreSave != null)
            PreSave();

        JObject optionsObject = new JObject();
        // Load reads this string back through new Version(string).
        optionsObject.AddField("Version", BuildInformation.BuildVersion.ToPaddedString());
        // Sections are looked up by name on load, so their order here does not matter.
        optionsObject.AddField("General", _generalSettings.Save());
        optionsObject.AddField("Graphics", _graphicsSettings.Save());
        optionsObject.AddField("Input", _inputSettings.Save());
        optionsObject.AddField("Audio", _audioSettings.Save());

        try {
            string optionsDirectory = Path.GetDirectoryName(FilePath.OPTIONS_FILE);
            Directory.CreateDirectory(optionsDirectory);
            // FileMode.Create truncates an existing file before writing; FileShare.ReadWrite lets
            // other handles keep the file open meanwhile.
            using (FileStream fileStream = new FileStream(FilePath.OPTIONS_FILE, FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
            using (StreamWriter streamWriter = new StreamWriter(fileStream)) {
                streamWriter.Write(optionsObject.ToString());
            }
        }
        catch (Exception e) {
            Debug.LogError("Options::Save:: Could not save options to file.\n" +
                           "Options settings have been reverted to defaults.\n\n" + e);
        }

        // The catch above does not return, so Saved fires even after a failed write.
        if (Saved != null)
            Saved();
    }

    public static void Load() {
        // get file
        if (!File.Exists(FilePath.OPTIONS_FILE)) {
            Debug.LogWarning("Options::Load:: Could not load options data. No file was found. \n" +
                             "Options settings have been reverted to defaults.");
            return;
        }
        // read file data
        JObject rootObject;
        try {
            using (StreamReader streamReader = new StreamReader(FilePath.OPTIONS_FILE)) {
                rootObject = new JObject(streamReader.ReadToEnd());
            }
        } catch (Exception e) {
            Debug.LogError("Options::Load:: Could not load options data. \n" +
                           "Options settings have been reverted to defaults. \n\n" + e);
            return;
        }
        // A null or JSON-null root is treated like a missing file.
        if (rootObject == null || rootObject.IsNull()) {
            Debug.LogError("Options::Load:: Could not load options data. No data was found. \n" +
                           "Options settings have been reverted to defaults.");
            return;
        }

        // load version number
        JObject versionField = rootObject.GetField("Version");
        if (versionField != null) {
            try {
                // A version string that fails to parse is logged, and _version keeps its previous
                // value.
                _version = new Version(versionField.GetValue<string>());
            } catch (Exception e) {
                Debug.LogError("Options::Load:: Could not load version data. No data was found. \n\n" + e);
            }
        }

        // load general settings
        JObject generalField = rootObject.GetField("General");
        if (generalField != null) {
            // A new instance replaces the old one before loading, so fields the file lacks get
            // that type's defaults, not the values held before Load.
            _generalSettings = new GeneralSettings();
            if (!TryLoad(_generalSettings, generalField))
                Debug.LogError("Options::Load:: Could not load [general] data. \n" +
                               "General settings have been reverted to defaults.");
        } else { Debug.LogError("Options::Load:: No [general] data was found. \nGeneral settings" +
                                       " have been reverted to defaults."); }

        // load graphics settings
        JObject graphicsField = rootObject.GetField("Graphics");
        if (graphicsField != null) {
            // A Graphics section in the file replaces the MEDIUM preset with a new
            // GraphicsSettings, so preset values do not carry into fields the file lacks.
            _graphicsSettings = new GraphicsSettings();
            if (!TryLoad(_graphicsSettings, graphicsField))
                Debug.LogError("Options::Load:: Could not load [graphics] data. \nGeneral settings have" +
                               " been reverted to defaults.");
        } else { Debug.LogError("Options::Load:: No [graphics] data was found. \nGraphics settings have" +
                                       " been reverted to defaults."); }

        // load audio settings
        JObject audioField = rootObject.GetField("Audio");
        if (audioField != null) {
            _audioSettings = new AudioSettings();
            if (!TryLoad(_audioSettings, audioField))
                Debug.LogError("Options::Load:: Could not load [audio] data. \nAudio settings have been" +
                               " reverted to defaults.");
        } else { Debug.LogError("Options::Load:: No [audio] data was found. \nAudio settings have been" +
                                       " reverted to defaults."); }
        
        // load input settings
        JObject inputField = rootObject.GetField("Input");
        if (inputField != null) {
            _inputSettings = new InputSettings();
            if (!TryLoad(_inputSettings, inputField))
                Debug.LogError("Options::Load:: Could not load [input] data. \nInput settings have" +
                               " been reverted to defaults.");
        } else { Debug.LogError("Options::Load:: No [input] data was found. \nInput settings have been" +
                                       " reverted to defaults."); }

        // Reached even when some sections failed or were missing, so listeners cannot assume every
        // section loaded.
        if (Loaded != null)
            Loaded(rootObject);
    }

    /// <summary>
    /// False when a section's data cannot be read, such as a required key that is missing; the
    /// values read before the failure stay set.
    /// </summary>
    public static bool TryLoad(this ISaveable settings, JObject data) {
        // Any exception, not only a missing key, becomes false, and the exception itself is
        // discarded.
        try {
            settings.Load(data);
            return true;
        } catch (Exception) {
            return false;
        }
    }
}
