/*
 * Converts between controller-side fixed-size structures (bitmask lists, action records, byte name
 * fields) and ORM entities. TryGetSlot links entities to bit positions: BuildEntityMask turns
 * entities into a LIST_T, and SyncEntityList goes the other way, pruning and padding an entity
 * list to match a mask. ToActionType and ToAction convert actions in each direction through
 * ActionTranslator, and they report failures through ReportError instead of throwing. Most
 * instance methods read converter.CurrentController, so it must already hold the controller being
 * processed; SaveForeignEntity also queues write requests on converter and saves through session.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.ORM;

namespace Holders
{
    public sealed partial class ControllerConfigWriter
    {
        public static bool BelongsToController(Controller controller, Entity em)
        {
            // Types returned by EntityStructMap.GetEntityTypes() are rejected first, so an entity
            // of such a type is never counted even when it would match the checks below.
            if (EntityStructMap.GetEntityTypes().Contains(em.GetType()))
                return false;

            // A controller entity counts only when its controller ID equals the given controller's
            // ID; a GlobalEntity counts for every controller.
            if (em is IControllerEntity)
                if ((em as IControllerEntity).Controller.ID == controller.ID)
                    return true;

            if (em is GlobalEntity)
                return true;

            return false;
        }

        /// <summary>
        /// Fill the current list using the IDs specified in the list and
        /// keep any items that belong to other controllers.
        /// Remove any items that are not specified in either condition.
        /// </summary>
        public unsafe void SyncEntityList<A>(List<A> entities, ref LIST_T list) where A : Entity, new()
        {
            // The loop runs backwards so that RemoveAt does not shift the indexes still to be
            // visited.
            for (int index = entities.Count - 1; index >= 0; index--)
            {
                A entity = entities[index];

                ControllerEntity controllerEnt = entity as ControllerEntity;

                byte obid;
                // Entities with no valid slot (TryGetSlot returns false) are always kept, because
                // this pass can only remove entities that map to a bit.
                if (TryGetSlot(entity, out obid))
                {
                    if (!list.IsSet(obid))
                    {
                        if (controllerEnt != null)
                        {
                            // A controller entity whose bit is clear is kept when it belongs to a
                            // controller other than the current one, because the mask only
                            // describes the current controller.
                            if (controllerEnt.ControllerID != converter.CurrentController.ID)
                            {
                                continue;
                            }
                        }
                        entities.RemoveAt(index);
                    }
                }
            }

            // now fill the remaining with default objects
            for (int i = 0; i < sizeof(LIST_T) * 8; i++)
            {
                A entity = null;
                if (list.IsSet((byte)i))
                {
                    entity = new A();
                    ControllerEntity controllerEnt = entity as ControllerEntity;
                    if (controllerEnt != null)
                    {
                        // Bit i maps back to Number i + 1, the inverse of the Number - 1 in
                        // TryGetSlot: bit 0 gives entity number 1.
                        controllerEnt.Number = i + 1;
                        controllerEnt.Controller = converter.CurrentController;
                    }
                    GlobalEntity globalEnt = entity as GlobalEntity;
                    if (globalEnt != null)
                    {
                        globalEnt.Number = i + 1;
                        // The global entity gets its number before ApplyEntityLimit runs with the
                        // current controller.
                        ApplyEntityLimit(converter.CurrentController, globalEnt);
                    }
                    // A placeholder is added only when no entity with the same ID is already
                    // in the list, so slots kept by the first pass are not duplicated.
                    if (entities.Find((ent) => entity.ID == ent.ID) == null)
                    {
                        entities.Add(entity);
                    }
                }
            }
        }

        public LIST_T BuildEntityMask(IEnumerable<Entity> items)
        {
            // Starts from an empty mask, so bits are set only for items that map to a valid slot;
            // items that do not map are skipped.
            LIST_T ret = new LIST_T { };
            foreach (Entity ent in items)
            {
                byte obid;
                if (TryGetSlot(ent, out obid))
                    ret.Set(obid, true);
            }
            return ret;
        }
        
        /// <summary>
        /// Convert an entity id to a byte based
        /// slot index to controller entity object
        /// </summary>
        private bool TryGetSlot(Entity entity, out byte slotID)
        {
            int index = -1;

            ControllerEntity controllerEntity = entity as ControllerEntity;
            if (controllerEntity != null)
            {
                index = controllerEntity.Number - 1;
            }

            GlobalEntity globalEntity = entity as GlobalEntity;
            if (globalEntity != null)
            {
                if (globalEntity.ForeignControllerID != 0 && globalEntity.ForeignControllerID != converter.CurrentController.ID)
                {
                    // If we have foreign reference and its not us then ignore
                    index = -1;
                }
                else if (globalEntity.ForeignControllerID != 0)
                {
                    index = globalEntity.Number - globalEntity.FirstLocalSlot;
                }
                else
                {
                    index = globalEntity.FirstLocalSlot - 1;
                }
            }
            // The cast happens before the range check, so slotID holds a wrapped value whenever
            // the method returns false; callers must check the return value first.
            slotID = (byte)index;
            return (index >= 0 && index <= byte.MaxValue);
        }

        /// <summary>
        /// Returns the entity name, shortened when it does not fit
        /// the given number of bytes
        /// </summary>
        static string GetTruncatedName(Entity obj, uint max = 32)
        {
            string e_str = obj.Name;
            // An empty or null name is replaced with an ID-based name, so the result is never
            // empty.
            if (string.IsNullOrEmpty(e_str)) e_str = string.Format("entity_{0}", obj.ID);

            if (e_str.GetByteCount() > max)
            {
                // The first max - 2 characters are kept, then "..." and the single character at
                // index max - 2 are appended. With max 32 that is characters 0 to 29, then "...",
                // then character 30.
                e_str = e_str.Substring(0, ((int)max) - 2) + "..." + e_str.Substring(((int)max) - 2, 1);
            }
            return e_str;
        }

        static void SetTruncatedName(Entity obj, string str, uint max = 32)
        {
            if (obj.Name == null) obj.Name = "";

            // The comparison uses the lower-cased ToHashString form of the current name, not the
            // raw name.
            string obj_str = obj.Name.ToHashString().ToLower();
            if (obj_str.GetByteCount() <= max)
            {
                // When the converted current name fits in max bytes, Name is overwritten only if
                // str differs from it.
                if (obj_str != str)
                {
                    obj.Name = str;
                }
                return;
            }

            // When the converted name is too long, str is treated as already matching if it equals
            // the first max - 2 characters of that form, and Name is left unchanged.
            if (str.Equals(obj_str.Substring(0, (int)max - 2))) return;

            obj.Name = str;
        }

        private void SaveForeignEntity(Entity obj, object target, string field)
        {
            Controller c = converter.CurrentController;
            ForeignEntity ent = obj as ForeignEntity;
            // A ForeignEntity whose target has a controller is written straight away as a
            // FOREIGNP_T record, and the method returns without changing target.
            if (ent != null)
            {
                IControllerEntity localEnt = ent.Target as IControllerEntity;
                if (localEnt != null)
                {
                    if (localEnt.Controller != null)
                    {
                        FOREIGNP_T fp = BuildForeignRecord(ent);
                        ControllerWriteRequest request = new ControllerWriteRequest(ControllerWriteRequest.WriteKind.Write, converter.CurrentController, EntityAddressing.CreateAddress(ent), ent);
                        request.Data = CommonCodebase.ToBytes<FOREIGNP_T>(fp);
                        converter.AddPendingItem(request);
                        return;
                    }
                }
            }

            IControllerEntity localEnt1 = obj as IControllerEntity;
            // Entities that are not controller entities, or that belong to the current controller,
            // need no foreign reference.
            if (localEnt1 == null || localEnt1.Controller.ID == c.ID)
            {
                // Always ignore local controller objects
                return;
            }

            var query = session.CreateQuery<ForeignEntity>();
            // Looks for an existing ForeignEntity that points at obj by its ID, so that repeated
            // calls reuse one reference instead of creating duplicates.
            ForeignEntity foreignRef = query.Filter(string.Format("ForeignID = {0}", obj.ID)).First();

            if (foreignRef == null)
            {
                foreignRef = new ForeignEntity();
                // The new reference's ID is allocated under the current controller, because that
                // controller is the one that refers to obj.
                foreignRef.ID = session.CreateObjectID(c.ID, typeof(ForeignEntity));
                foreignRef.Name = string.Format("migrator_{0}", obj.Name);
                foreignRef.Target = obj;
                session.Save(foreignRef);
                foreignRef.Sync();
            }
            else if (foreignRef.Target is IControllerEntity)
            {
                // now transform it into a proper controller ref and global
                FOREIGNP_T fp = BuildForeignRecord(foreignRef);
                ControllerWriteRequest request = new ControllerWriteRequest(ControllerWriteRequest.WriteKind.Write, converter.CurrentController, EntityAddressing.CreateAddress(foreignRef), foreignRef);
                request.Data = CommonCodebase.ToBytes<FOREIGNP_T>(fp);
                converter.AddPendingItem(request);
            }
            // Uses reflection to assign the reference to the property called field on target, so
            // field must name a writable property that accepts a ForeignEntity.
            target.GetType().GetProperty(field).SetValue(target, foreignRef, null);
            // Saves converter.CurrentEntity rather than target, so target's change is saved only
            // when it is part of that entity.
            session.Save(converter.CurrentEntity);
        }

        public ACTION_T ToActionType(ControllerBase controller, IXLAVO.Integriti.DbObjects.Action entityAction)
        {
            ActionTranslator actionBuilder = new ActionTranslator((Controller)controller, converter);
            ACTION_T output = new ACTION_T { };
            // A null action gives the default ACTION_T rather than an error.
            if (entityAction == null)
                return output;

            SaveForeignEntity(entityAction.GetDbObject(), entityAction, "Name");
            // When Build fails, only a warning is reported and the partly built output is still
            // returned.
            if (!actionBuilder.Build(entityAction, ref output))
            {
                ReportError(ErrorType.Warning, string.Format("Failed to build {0}", entityAction.ActionType.GetEnumValue()));
                return output;
            }

            return output;
        }

        public IXLAVO.Integriti.DbObjects.Action ToAction(ACTION_T action, Controller controller, string name, IXLAVO.Integriti.DbObjects.Action obj)
        {
            ActionTranslator builder = new ActionTranslator(controller, converter);
            // ACTION_TYPE_NONE gives null with no error report.
            if (action.m_type == ACTION_TYPE_T.ACTION_TYPE_NONE)
                return null;

            String error = "";
            IXLAVO.Integriti.DbObjects.Action result = null;
            // Do we have an existing object
            if (obj != null)
            {
                // Lets try the raw object, maybe there is no different action to transformation
                if (obj.GetType() == ActionTypeRegistry.GetActionInfo(action.m_type).ActionCLRType)
                {
                    result = obj;
                }
            }
            if (result == null)
            {
                // Conversion required to natural type
                result = ActionTranslator.CreateAction(action.m_type);
            }

            if (result == null)
            {
                // Reached when CreateAction has no object for the type; this is reported as an
                // error and null is returned.
                error = string.Format("{1} not supported for {0}", controller.Name, action.m_type);
                ReportError(ErrorType.Error, string.Format("{0} failed on action {1}".Localize(), name, error));
                return null;
            }

            // If Deserialise fails, a warning is reported, but the partly filled result is still
            // returned.
            if (!builder.Deserialise(result, action, ref error))
            {
                ReportError(ErrorType.Warning,
                    string.Format("{0} failed on action {1}".Localize(), name, error));
            }
            return result;
        }

        /// <summary>
        /// Returns source in its own order. Each source item is also written into dest at the same
        /// index when the IDs differ, as long as dest is long enough. For example, dest [a,b,c] and
        /// source [a,x,c] turn dest into [a,x,c], and dest itself is returned. If the counts
        /// differ, the new list is returned, but dest may already have been partly overwritten.
        /// </summary>
        private List<A> MergeEntities<A>(List<A> dest, IEnumerable<A> source) where A : Entity
        {
            List<A> ret = new List<A>();
            foreach (A ent in source)
            {
                ret.Add(ent);

                if (dest != null)
                {
                    if (dest.Count >= ret.Count)
                    {
                        A destEnt = dest[ret.Count - 1];
                        if (destEnt.ID != ent.ID)
                        {
                            dest[ret.Count - 1] = ent;
                        }
                    }
                }
            }
            if (dest != null)
            {
                if (dest.Count == ret.Count)
                {
                    return dest;
                }
            }
            return ret;
        }

        private byte[] EncodeToBytes(string text, UInt32 size)
        {
            // The buffer always has exactly size bytes, and all of them start at zero, so a null
            // text gives an all-zero field.
            byte[] buffer = new byte[size];

            if (text == null)
                return buffer;

            byte[] str = UTF8Encoding.UTF8.GetBytes(text);
            // The UTF-8 bytes are cut at size. A longer text therefore fills the buffer with no
            // trailing zero and may split a multi-byte character.
            Array.Copy(str, buffer, System.Math.Min(size, str.Length));
            return buffer;
        }
    }
}
