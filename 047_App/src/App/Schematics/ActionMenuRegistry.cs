/*
 * Builds a registry of entity types, each with an editor type, images and an optional permission
 * check, and keeps custom field and custom item data in step with the session's data services. The
 * constructor runs a fixed sequence: editors, extra columns and entities are registered first,
 * then custom definitions are loaded and change events subscribed, then actions, inheritance
 * linking and image lists. Each entity is stored both in the Entities list, in registration order,
 * and in entityMap for lookup by type. The change handlers read entityMap, so they only work once
 * entities have been registered.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using DevExpress.Utils;
using DevExpress.Utils.Svg;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors.PropertyDescriptors;
using IXLAVO.Integriti.DbObjects.Permissions;
using IXLAVO.ORM.Engine;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;

namespace App.Schematics
{
    public partial class ActionMenuRegistry : RegistryBase
    {
        private DevExpress.Utils.ImageCollection images16x16;
        private DevExpress.Utils.ImageCollection images32x32;
        private List<EntityInfo> entities;
        private ImageCache<IXLAVO.Integriti.DbObjects.Alert.AlertDefinition.IconType> alertImages;
        private ImageCache<ActionType> actionImages;
        private ImageCache<ReaderHardwareType> readerImages;
        /// <summary>
        /// Keyed by entity type; Dictionary.Add throws ArgumentException if the same type is
        /// registered twice.
        /// </summary>
        private readonly Dictionary<Type, EntityInfo> entityMap = new Dictionary<Type, EntityInfo>();
        /// <summary>
        /// Change events for custom enhancements are forwarded to this builder as refresh requests.
        /// </summary>
        private CustomEnhancementMenuBuilder bootstrapper;
        private List<CustomFieldDefinition> customFieldList = new List<CustomFieldDefinition>();
        public ActionMenuRegistry()
        {
            Entities = new List<EntityInfo>();
            DBObjectTypeInfo.Get("asdf");
            RegisterEditors();
            RegisterExtraColumns();
            RegisterEntities();
            // Must follow RegisterEntities, because OnCustomItemsChanged indexes entityMap for
            // CustomItemInstance and would throw KeyNotFoundException if it were missing.
            SubscribeDataEvents();
            RegisterActions();
            LinkInheritanceAndSort();
            BuildImageLists();
            BuildAlertImages();
        }
        /// <summary>
        /// Scans the assembly that holds DomainAssemblyIdentifier for concrete classes carrying
        /// ClassMappingAttribute, including one inherited from a base class, and calls
        /// ORMTypeInfo.Get on each.
        /// </summary>
        protected void LoadMappedTypes(global::Singletons.IProgressReporter context)
        {
            foreach (var type in typeof(DomainAssemblyIdentifier).Assembly.GetTypes())
            {
                if (type.IsClass && !type.IsAbstract &&
                    AttributeHelper.HasCustomAttribute<ClassMappingAttribute>(type, true))
                {
                    ORMTypeInfo.Get(type);
                }
            }
        }
        public List<CustomFieldDefinition> CustomFieldCache { get => customFieldList; private set => customFieldList = value; }
        public DevExpress.Utils.ImageCollection Images16x16 { get => images16x16; protected set => images16x16 = value; }
        public DevExpress.Utils.ImageCollection Images32x32 { get => images32x32; protected set => images32x32 = value; }
        public List<EntityInfo> Entities { get => entities; private set => entities = value; }
        public ImageCache<IXLAVO.Integriti.DbObjects.Alert.AlertDefinition.IconType> AlertImages { get => alertImages; protected set => alertImages = value; }
        public ImageCache<ActionType> ActionImages { get => actionImages; protected set => actionImages = value; }
        public ImageCache<ReaderHardwareType> ReaderImages { get => readerImages; protected set => readerImages = value; }

        /// <summary>
        /// Empty here; a derived class overrides it to call RegisterEntity for each entity it
        /// provides.
        /// </summary>
        protected virtual void RegisterEntities()
        {

        }

        private void SubscribeDataEvents()
        {
            // The first load runs directly before subscribing, so the caches are filled even if no
            // change event ever fires; the handler ignores its null sender and args.
            ReloadCustomFields();//loadcustomfield definitions
            OnCustomItemsChanged(null, null);
            ClientContext.ClientSession.Services.DataServices.CustomFieldDefinitionChanged += OnCustomFieldsChanged;
            ClientContext.ClientSession.Services.DataServices.CustomItemDefinitionChanged += OnCustomItemsChanged;
            ClientContext.ClientSession.Services.DataServices.CustomEnhancementChanged += OnCacheRefreshRequested;
        }

        private void OnCacheRefreshRequested(object sender, EventArgs e)
        {
            bootstrapper.RequestRefresh();
        }

        private void OnCustomFieldsChanged(object sender,
            EventArgs e)
        {
            ReloadCustomFields();//loadcustomfield definitions
        }

        private void OnCustomItemsChanged(object sender, EventArgs e)
        {
            DBObjectTypeInfo.UpdateCustomItemDefs(
                ClientContext.ClientSession.DataServices
                    .ListAll<CustomItemDefinition>());
            // Throws KeyNotFoundException if CustomItemInstance was never registered.
            entityMap[typeof(CustomItemInstance)].ReloadCustomItems();
        }

        private void ReloadCustomFields()
        {
            var Defs =
                ClientContext.ClientSession.DataServices
                    .ListAll<CustomFieldDefinition>();

            CustomFieldCache = Defs;
            DBObjectTypeInfo.UpdateCustomFields(Defs);
            // Every entity is cleared first, so an entity whose definitions have all been removed
            // ends up with no custom fields.
            foreach (var entity in entityMap.Values)
            {
                entity.ClearCustomFields();
            }

            // Only entity types named by at least one definition get fields added back, e.g.
            // definitions for two types leave every other entity empty after the clear above.
            var componentTypes = Defs.Select(p => p.EntityType).Distinct();
            foreach (var entity in entityMap)
            {
                if (componentTypes.Contains(entity.Key))
                {
                    // Of all the type's property descriptors, only the
                    // CustomFieldPropertyDescriptor instances are passed on to the entity.
                    var descriptor = TypeDescriptor.GetProperties(entity.Key)
                        .OfType<CustomFieldPropertyDescriptor>();
                    entity.Value.AddCustomFields(descriptor);

                }
            }
        }

        /// <summary>
        /// The map is added to before the list, so a duplicate type throws before Entities changes
        /// and the two stay consistent; this overload takes one SVG image where the other takes 16
        /// and 32 pixel bitmaps.
        /// </summary>
        protected EntityInfo RegisterEntity(Type entityType,
            Type editorType, DevExpress.Utils.Svg.SvgImage svgImage,
            Boolean visible=true, Predicate<FeaturePermissions> permissionCheck = null)
        {
            var type = new EntityInfo(entityType, editorType,
                svgImage,visible){CustomPermissionCheck = permissionCheck};

            entityMap.Add(type.EntityType, type);
            Entities.Add(type);
            return type;
        }
        protected EntityInfo RegisterEntity(Type entityType,
            Type editorType, Bitmap image16, Bitmap image32,
            Boolean visible=true, Predicate<FeaturePermissions> permissionCheck = null)
        {
            var type = new EntityInfo(entityType, editorType,
                image16, image32,visible){CustomPermissionCheck = permissionCheck};

            entityMap.Add(type.EntityType, type);
            Entities.Add(type);
            return type;
        }
    }
}
