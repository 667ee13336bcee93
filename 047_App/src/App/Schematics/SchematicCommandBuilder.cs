/*
 * Builds the context menu for the elements currently selected on a schematic. The constructor
 * drops elements meant only for field-of-view selection. It then fills one GroupMenuItem with
 * three blocks in this order: entity commands when all linked objects share one type, the
 * elements' custom commands, and one submenu per linked object when at least two distinct objects
 * expose commands. CreateCommandMenu serves the first and third blocks. CreateMenu sets
 * multipleObjectsOfSameType around its call and clears it afterwards. Each item carries its action
 * in Tag: a presenter command, a CommandContext, a typed id or a custom command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraBars;
using IXLAVO.Integriti.Client.UI.Modules.Schematics.Elements;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Schematics;
using IXLAVO.ORM;

namespace App.Schematics
{
    public class SchematicCommandBuilder
    {
        private GroupMenuItem m_commandMenu;
        /// <summary>
        /// Read only by CreateCommandMenu. It is true only while CreateMenu handles more than one
        /// distinct object of a single type, and then it limits the menu to collection commands
        /// with no map or video extras.
        /// </summary>
        private bool multipleObjectsOfSameType;

        /// <summary>
        /// The menu is built at construction, so CommandMenu is ready as soon as the object exists;
        /// a null list makes the LINQ Where in BuildMenu throw.
        /// </summary>
        public SchematicCommandBuilder(List<SchematicElementDetails> activeSchematicParts)
        {
            BuildMenu(activeSchematicParts);
        }

        public GroupMenuItem CommandMenu
        {
            get { return m_commandMenu; }
            set { m_commandMenu = value; }
        }

        /// <summary>
        /// Parts are kept when they have no FovSelection, or when its ForSelectionByFov is false.
        /// The three AddRange calls below set the order of the blocks in the menu.
        /// </summary>
        private void BuildMenu(List<SchematicElementDetails> activeSchematicParts)
        {
            //ignore fov selection elements as they were not meant to appear in the context menu
            var noFovActiveSchematicParts =
                activeSchematicParts.Where(s => s.FovSelection == null || (s.FovSelection != null && !s.FovSelection.ForSelectionByFov))
                    .ToList();

            CommandMenu = new GroupMenuItem();

            CommandMenu.Children.AddRange(CreateMenu(noFovActiveSchematicParts));
            CommandMenu.Children.AddRange(CreateBarButtonMenuCommands(noFovActiveSchematicParts));
            CommandMenu.Children.AddRange(CreateInteractableMenu(noFovActiveSchematicParts));
        }

        /// <summary>
        /// This menu is only meant to be used for a single schematic object of the same type selected
        /// </summary>
        private List<MenuItemBase> CreateMenu(List<SchematicElementDetails> activeSchematicParts)
        {
            var type = typeof(object);
            var menu = new List<MenuItemBase>();
            // Flattens the linked object infos of every selected part and removes duplicates, so
            // one object shown by two elements counts once.
            var u = activeSchematicParts
                .SelectMany(x => x.ObjectInfos, (isp, soi) => soi)
                .Where(x => x?.AssociatedObjectTypedId != null)
                .Distinct(new SchematicObjectInfoComparer())
                .ToList();

            // Nothing selected links to an object, so this block adds no items.
            if (u.Count == 0)
                return menu;

            // Commands are listed from this first distinct object only. When several are selected,
            // the multiple-object flag trims the list to collection commands.
            var objInfo = u[0];
            type = objInfo.AssociatedObjectTypedId.Type;

            // Mixed types give an empty block. For example, one map and one device selected means
            // the All check fails and no items are added.
            if (u.All(x => x.AssociatedObjectTypedId.Type.Equals(type)))
            {
                if (u.Count > 1)
                {
                    multipleObjectsOfSameType = true;
                }

                menu.AddRange(CreateCommandMenu(objInfo, false));
                // Cleared so that the later CreateCommandMenu calls from CreateInteractableMenu
                // are not restricted.
                multipleObjectsOfSameType = false;
            }

            return menu;
        }

        /// <summary>
        /// With expandChildren false, each Tag is the bare presenter command. With true, it is a
        /// CommandContext bound to this one object, carrying the validation and credential flags as
        /// StartTimer and GotoLocalView.
        /// </summary>
        private List<MenuItemBase> CreateCommandMenu(SchematicObjectInfo objectInfo, bool expandChildren,
            bool requireValidate = false, bool requireHasCredentialsValidate = false)
        {
            var baseMenuElements = new List<MenuItemBase>();
            var dbObject = objectInfo.AssociatedObject;
            var presenterCommands =
                EntityInfo.Registry.GetInstanceCommands(dbObject);

            foreach (var presenterCommand in presenterCommands)
            {
                // Allow command if its not an editor, OR it's an editor flag and it is aSchematic
                bool allowCommand = !presenterCommand.CommandType.HasFlag(CommandFlags.EditSchematic) ||
                                    dbObject is Schematic;

                // ...but when several objects of the same type are selected,
                // only allow collection commands
                if (allowCommand & multipleObjectsOfSameType)
                {
                    // While several same-type objects are selected, commands that are not
                    // EntityCollectionBase are skipped.
                    if (!(presenterCommand.Command is EntityCollectionBase))
                    {
                        continue;
                    }
                }

                if (allowCommand)
                {
                    var commandMenuItem = new TaggedMenuItem
                    {
                        BeginsGroup = presenterCommand.BeginsGroup,
                        Caption = presenterCommand.Caption,
                        SmallImage = presenterCommand.Icon,
                        SvgImage = presenterCommand.IconSvg,
                    };

                    if (!expandChildren)
                    {
                        commandMenuItem.Tag = presenterCommand;
                    }
                    else
                    {
                        commandMenuItem.Tag = new CommandContext()
                        {
                            Command = presenterCommand,
                            Objects = new List<DBObject> { dbObject },
                            StartTimer = requireValidate,
                            GotoLocalView = requireHasCredentialsValidate
                        };
                    }

                    baseMenuElements.Add(commandMenuItem);
                }
            }
            // With several objects selected, the single-object extras below are left out.
            if (multipleObjectsOfSameType)
                return baseMenuElements;

            // A map type gets a jump-to-map item tagged with its typed id. Its separator appears
            // only if commands were added above it.
            if (typeof(SchematicMap).IsAssignableFrom(objectInfo.AssociatedObjectTypedId.Type))
            {
                baseMenuElements.Add(new TaggedMenuItem
                {
                    Tag = objectInfo.AssociatedObjectTypedId,
                    //Dont show separator if nothing was before anyway :)
                    BeginsGroup = baseMenuElements.Count > 0,
                    Caption = SchematicElementDetails.JumpToMapCommandData.Caption,
                    SvgImage = ImageResources.DBEdit_SchematicMap,
                });
            }
            else
            {
                // A video item is added only for an IntegratedDevice that the integration utility
                // reports as able to show video.
                if (dbObject is IntegratedDevice device && IXLAVO.Integriti.Integration.Client.Util.CanShowVideo(device))
                {
                    baseMenuElements.Add(new TaggedMenuItem
                    {
                        Tag = objectInfo.AssociatedObjectTypedId,
                        //Dont show separator if nothing was before anyway :)
                        BeginsGroup = baseMenuElements.Count > 0,
                        Caption = SchematicElementDetails.ShowVideoInSidePanelCommandData.Caption,
                        SvgImage = ImageResources.DBEdit_IntegratedDevice_CCTVCamera,
                    });
                }
            }

            return baseMenuElements;
        }

        /// <summary>
        /// Collects the custom commands of every part, in part order. Only the very first item
        /// across all parts begins a group.
        /// </summary>
        private List<TaggedMenuItem> CreateBarButtonMenuCommands(List<SchematicElementDetails> activeSchematicParts)
        {
            var output = new List<TaggedMenuItem>();
            bool useSeparator = true;
            foreach (var activeSchematicPart in activeSchematicParts)
            {
                foreach (var customCommand in activeSchematicPart.CommandList)
                {
                    //Give users the option to change icon sizes if they add 32x32 icons
                    System.Drawing.Bitmap image16 = (customCommand.CustomIcon is null) ? ImageResources.DBEdit_Schematic_CustomCommand_16x16 : new System.Drawing.Bitmap(customCommand.CustomIcon, new System.Drawing.Size(16,16));
                    // A command with a CustomIcon gets new 16x16 and 32x32 bitmaps scaled from it.
                    // A command without one uses the shared default custom-command images.
                    System.Drawing.Bitmap image32 = (customCommand.CustomIcon is null) ? ImageResources.DBEdit_Schematic_CustomCommand_32x32 : new System.Drawing.Bitmap(customCommand.CustomIcon, new System.Drawing.Size(32,32));
                    output.Add(new TaggedMenuItem()
                    {
                        Tag = customCommand,
                        BeginsGroup = useSeparator,
                        Caption = customCommand.Name,
                        SmallImage = image16,
                        LargeImage = image32,
                    });
                    useSeparator = false;
                }
            }
            return output;
        }

        /// <summary>
        /// Builds one submenu per distinct object that some part lets expose commands through its
        /// ElementPresenter. Each submenu's commands carry that part's validation and credential
        /// requirements.
        /// </summary>
        private List<MenuItemBase> CreateInteractableMenu(List<SchematicElementDetails> activeSchematicParts)
        {
            var menus = new List<MenuItemBase>();
            var associatedSchematicObjectInfos = new List<SchematicObjectInfo>();

            var requireValidate = new Dictionary<SchematicObjectInfo, bool>();
            var requireHasCredentialsValidate = new Dictionary<SchematicObjectInfo, bool>();

            foreach (var activeSchematicPart in activeSchematicParts)
            {
                IEnumerable<SchematicObjectInfo> ws = activeSchematicPart.ObjectInfos
                    .Where(associatedSchematicObjectInfo => associatedSchematicObjectInfo.ExposeCommands(activeSchematicPart.ElementPresenter));
                associatedSchematicObjectInfos.AddRange(ws);
                foreach (SchematicObjectInfo schematicObjectInfo in ws)
                {
                    // Distinct below keeps the first of each equal group, and that instance was
                    // added here as a key, so the lookups in the submenu loop find it.
                    requireValidate.Add(schematicObjectInfo, activeSchematicPart.ActionsRequireValidation);
                    requireHasCredentialsValidate.Add(schematicObjectInfo, activeSchematicPart.ActionsRequireCredentials);
                }
            }

            associatedSchematicObjectInfos = associatedSchematicObjectInfos.Distinct(new SchematicObjectInfoComparer())
                .ToList();

            // With zero or one distinct exposing object, no submenus are built.
            if (associatedSchematicObjectInfos.Count < 2)
                return menus;

            bool first = true;
            foreach (var associatedSchematicObjectInfo in associatedSchematicObjectInfos)
            {
                // An info whose object cannot be resolved is logged with its id and skipped, so it
                // gets no submenu.
                if (associatedSchematicObjectInfo.AssociatedObject == null)
                {
                    IXLAVO.Logging.Log.Write(IXLAVO.Logging.LogLevel.WARNING, IXLAVO.Util.TS.TranslateFS("Associated object with id {0} not found.", associatedSchematicObjectInfo.AssociatedObjectTypedId.ID));
                    continue;
                }

                // The object's ToString value becomes the submenu caption.
                var subMenu = new GroupMenuItem
                {
                    Caption = associatedSchematicObjectInfo.AssociatedObject.ToString(),
                    SmallImage = null, //menu doesnt show icons
                    LargeImage = null, //menu doesnt show icons
                    BeginsGroup = first,
                };
                // Only the first submenu that is built gets a separator. The flag is cleared even
                // if that submenu is later dropped for having no children.
                first = false;
                subMenu.Children.AddRange(CreateCommandMenu(associatedSchematicObjectInfo, true,
                    requireValidate[associatedSchematicObjectInfo],
                    requireHasCredentialsValidate[associatedSchematicObjectInfo]));
                // A submenu is shown only when CreateCommandMenu returned at least one item for
                // its object.
                if (subMenu.Children.Count > 0)
                    menus.Add(subMenu);
            }

            return menus;
        }
    }
}
