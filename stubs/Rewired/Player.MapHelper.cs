// Stand-in for Rewired.Player.ControllerHelper.MapHelper (Rewired input library): a player's controller maps.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
    public sealed partial class Player
    {
        public sealed partial class ControllerHelper
        {
            /// <summary>
            /// A player's controller maps. Keyboard and mouse maps stay with the player; joystick
            /// maps exist while the joystick is assigned. Only enabled maps of assigned controllers
            /// feed actions.
            /// </summary>
            public sealed class MapHelper
            {
                private readonly Player _player;
                private readonly List<ControllerMap> _maps = new List<ControllerMap>();
                private readonly List<DefaultMap> _defaultMaps = new List<DefaultMap>();

                internal MapHelper(Player player)
                {
                    _player = player;
                }

                public IEnumerable<ControllerMap> GetAllMaps()
                {
                    return _maps.ToArray();
                }

                public IEnumerable<ControllerMap> GetAllMaps(ControllerType controllerType)
                {
                    return _maps.FindAll(map => map.controllerType == controllerType).ToArray();
                }

                public void SetMapsEnabled(bool state, int categoryId)
                {
                    foreach (ControllerMap map in _maps)
                    {
                        if (map.categoryId == categoryId)
                        {
                            map.enabled = state;
                        }
                    }
                }

                public void SetMapsEnabled(bool state, ControllerType controllerType, int categoryId)
                {
                    foreach (ControllerMap map in _maps)
                    {
                        if (map.controllerType == controllerType && map.categoryId == categoryId)
                        {
                            map.enabled = state;
                        }
                    }
                }

                /// <summary>Removes the maps of a controller type (only user-assignable categories when asked).</summary>
                public void ClearMaps(ControllerType controllerType, bool userAssignableOnly)
                {
                    _maps.RemoveAll(map => map.controllerType == controllerType
                        && (!userAssignableOnly || IsUserAssignableCategory(map.categoryId)));
                }

                /// <summary>
                /// Adds maps written by <see cref="ControllerMap.ToJsonString"/> for the controller of
                /// that type and id; each replaces a map of the same category and layout.
                /// </summary>
                public void AddMapsFromJson(ControllerType controllerType, int controllerId, IList<string> jsonStrings)
                {
                    Controller controller = ReInput.controllers.GetController(controllerType, controllerId);
                    if (controller == null)
                    {
                        Debug.LogError("Rewired: no " + controllerType + " controller with id " + controllerId + ".");
                        return;
                    }
                    if (jsonStrings == null)
                    {
                        return;
                    }
                    foreach (string json in jsonStrings)
                    {
                        ControllerMap map;
                        try
                        {
                            map = ControllerMap.FromJson(_player, controller, json);
                        }
                        catch (Exception e)
                        {
                            Debug.LogError("Rewired: could not read a controller map from JSON: " + e.Message);
                            continue;
                        }
                        AddMap(map);
                    }
                }

                /// <summary>Replaces the maps of a controller type with the player's default maps.</summary>
                public void LoadDefaultMaps(ControllerType controllerType)
                {
                    // The defaults loaded here are only those registered with AddDefaultMap.
                    // Rewired instead takes a player's default maps from the maps set up for that
                    // player in its input configuration.
                    _maps.RemoveAll(map => map.controllerType == controllerType);
                    foreach (Controller controller in ControllersOfType(controllerType))
                    {
                        LoadDefaultMapsFor(controller);
                    }
                }

                public ControllerMap GetFirstMapInCategory(ControllerType controllerType, int controllerId, int categoryId)
                {
                    return _maps.Find(map => map.controllerType == controllerType && map.controller.id == controllerId && map.categoryId == categoryId);
                }

                public ActionElementMap GetFirstElementMapWithAction(ControllerType controllerType, int actionId, bool skipDisabledMaps)
                {
                    foreach (ControllerMap map in _maps)
                    {
                        if (map.controllerType == controllerType)
                        {
                            ActionElementMap elementMap = FirstWithAction(map, actionId, skipDisabledMaps);
                            if (elementMap != null)
                            {
                                return elementMap;
                            }
                        }
                    }
                    return null;
                }

                public ActionElementMap GetFirstElementMapWithAction(Controller controller, int actionId, bool skipDisabledMaps)
                {
                    foreach (ControllerMap map in _maps)
                    {
                        if (map.controller == controller)
                        {
                            ActionElementMap elementMap = FirstWithAction(map, actionId, skipDisabledMaps);
                            if (elementMap != null)
                            {
                                return elementMap;
                            }
                        }
                    }
                    return null;
                }

                /// <summary>Maps of the controllers assigned to the player that frame <paramref name="frame"/> sees enabled.</summary>
                internal IEnumerable<ControllerMap> ActiveMaps(int frame)
                {
                    foreach (ControllerMap map in _maps)
                    {
                        if (map.IsEnabledAt(frame) && _player.controllers.ContainsController(map.controller))
                        {
                            yield return map;
                        }
                    }
                }

                internal ControllerMapSaveData[] GetSaveData(ControllerType controllerType, bool userAssignableOnly)
                {
                    List<ControllerMapSaveData> result = new List<ControllerMapSaveData>();
                    foreach (ControllerMap map in _maps)
                    {
                        if (map.controllerType == controllerType && (!userAssignableOnly || IsUserAssignableCategory(map.categoryId)))
                        {
                            result.Add(new ControllerMapSaveData(map));
                        }
                    }
                    return result.ToArray();
                }

                internal void AddDefaultMap(ControllerType controllerType, int categoryId, int layoutId, bool enabled, ElementAssignment[] elementMaps)
                {
                    DefaultMap defaultMap = new DefaultMap(controllerType, categoryId, layoutId, enabled, elementMaps);
                    _defaultMaps.Add(defaultMap);
                    foreach (Controller controller in ControllersOfType(controllerType))
                    {
                        AddMap(defaultMap.CreateFor(_player, controller));
                    }
                }

                internal void LoadDefaultMapsFor(Controller controller)
                {
                    foreach (DefaultMap defaultMap in _defaultMaps)
                    {
                        if (defaultMap.ControllerType == controller.type)
                        {
                            AddMap(defaultMap.CreateFor(_player, controller));
                        }
                    }
                }

                internal bool HasMapsFor(Controller controller)
                {
                    return _maps.Exists(map => map.controller == controller);
                }

                internal void RemoveMapsFor(Controller controller)
                {
                    _maps.RemoveAll(map => map.controller == controller);
                }

                private void AddMap(ControllerMap map)
                {
                    _maps.RemoveAll(existing => existing.controller == map.controller
                        && existing.categoryId == map.categoryId && existing.LayoutId == map.LayoutId);
                    _maps.Add(map);
                }

                /// <summary>Keyboard and mouse always (their maps stay with the player); joysticks while assigned.</summary>
                private IEnumerable<Controller> ControllersOfType(ControllerType controllerType)
                {
                    switch (controllerType)
                    {
                        case ControllerType.Keyboard:
                            return new Controller[] { ReInput.controllers.Keyboard };
                        case ControllerType.Mouse:
                            return new Controller[] { ReInput.controllers.Mouse };
                        default:
                            return _player.controllers.Joysticks;
                    }
                }

                private static ActionElementMap FirstWithAction(ControllerMap map, int actionId, bool skipDisabledMaps)
                {
                    if (skipDisabledMaps && !map.enabled)
                    {
                        return null;
                    }
                    foreach (ActionElementMap elementMap in map.AllMaps)
                    {
                        if (elementMap.actionId == actionId)
                        {
                            return elementMap;
                        }
                    }
                    return null;
                }

                private static bool IsUserAssignableCategory(int categoryId)
                {
                    InputMapCategory category = ReInput.mapping.GetMapCategory(categoryId);
                    return category != null && category.UserAssignable;
                }

                private sealed class DefaultMap
                {
                    public readonly ControllerType ControllerType;
                    private readonly int _categoryId;
                    private readonly int _layoutId;
                    private readonly bool _enabled;
                    private readonly ElementAssignment[] _elementMaps;

                    public DefaultMap(ControllerType controllerType, int categoryId, int layoutId, bool enabled, ElementAssignment[] elementMaps)
                    {
                        ControllerType = controllerType;
                        _categoryId = categoryId;
                        _layoutId = layoutId;
                        _enabled = enabled;
                        _elementMaps = elementMaps ?? Array.Empty<ElementAssignment>();
                    }

                    public ControllerMap CreateFor(Player player, Controller controller)
                    {
                        ControllerMap map = new ControllerMap(player, controller, _categoryId, _layoutId, _enabled);
                        foreach (ElementAssignment elementMap in _elementMaps)
                        {
                            map.CreateElementMap(elementMap);
                        }
                        return map;
                    }
                }
            }
        }
    }
}
