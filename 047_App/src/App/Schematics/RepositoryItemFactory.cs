/*
 * Picks and builds a DevExpress editor (a RepositoryItem) for one property shown in an
 * IntegritiPropertyGrid or a data layout. CreateRepositoryItem runs a fixed chain of checks and
 * returns the first editor that one produces. The chain goes from Action and Reader values, to
 * custom-field descriptors, to editor and converter attributes, and then to a fallback that looks
 * only at the property type. In every case ApplyAttributeSettings then applies password, read-only
 * and display-format attributes to whatever editor came back. Many editors attach button or value
 * handlers that call back into the grid held in the control field. Those handlers read the focused
 * row's descriptor, post or close the active editor, or refresh data, and several of them are
 * attached only when a grid was supplied. GetRowItem and GetLayoutItem are the entry points for
 * grid rows and layout items, and GetRepositoryItemForType serves a bare type.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using IXLAVO.Integriti.Client.UI.RepositoryItems;
using IXLAVO.Integriti.DbObjects;
using static IXLAVO.Integriti.DbObjects.Controller;
using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors.PropertyDescriptors;
using IXLAVO.Integriti.Scheduler.Actions;
using IXLAVO.ORM;
using IXLAVO.Util;
using IXLAVO.Util.FormatString;
using IXLAVO.Util.Translation;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraDataLayout;
using DevExpress.XtraVerticalGrid.Rows;
using IXLAVO.ORM.Criteria;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.IO.Ports;
using System.Collections.Generic;
using DevExpress.XtraEditors.Mask;
using DevExpress.Utils;
using Action = IXLAVO.Integriti.DbObjects.Action;

namespace App.Schematics
{
    /// <summary>
    /// Holds no state other than the grid, so every call builds and wires a new editor instance;
    /// handlers on those editors capture this factory and reach the grid through it.
    /// </summary>
    public class RepositoryItemFactory
    {
        /// <summary>
        /// Grid that handlers use for the focused row, the selected object, posting, closing
        /// editors and refreshing; it may be null, and most creation methods then skip the
        /// grid-dependent wiring, though some button handlers still read it when pressed.
        /// </summary>
        private IntegritiPropertyGrid control;

        /// <summary>
        /// The grid is stored as given; a null grid is accepted and yields editors that do not
        /// depend on a grid where the creation code checks for one.
        /// </summary>
        public RepositoryItemFactory(IntegritiPropertyGrid grid)
        {
            control = grid;
        }

        public RepositoryItem CreateRepositoryItem(PropertyDescriptor pDesc)
        {
            // A null descriptor returns before the try block, so ApplyAttributeSettings is not run
            // for it.
            if (pDesc == null)
                return null;
            // Every branch below assigns its result to this variable as it returns, so the finally
            // block can apply attribute settings to exactly the editor being returned.
            RepositoryItem repositoryItem = null;

            // The order of the checks is the priority. For example, an enum property carrying a
            // ComboBoxEditorBaseAttribute gets the combo box at that branch and never reaches the
            // image combo in the type-based fallback, so moving a branch changes the editor some
            // properties receive.
            try
            {
                // Action and Reader values are matched first, before any attribute is looked at,
                // so attributes placed on such properties have no effect on the editor chosen.
                var result = GetRepositoryItemForKnownType(pDesc.PropertyType);
                if (result != null)
                    return repositoryItem = result;

                // Only custom-field descriptors are checked here; GetRepositoryItemForDescriptor
                // returns null for kinds it does not handle, and the chain then carries on with
                // the attribute checks.
                var cfD = pDesc as CustomFieldPropertyDescriptor;

                if (cfD != null)
                {
                    var result2 = GetRepositoryItemForDescriptor(cfD);
                    if (result2 != null)
                        return repositoryItem = result2;
                }

                // A custom editor type is resolved by name. If no type is found, the chain
                // continues. If a type is found, whatever CreateCustomEditor returns is final,
                // even null, and later branches are not tried.
                var customEditor = pDesc.Attributes.OfType<CustomEditorTypeAttribute>().FirstOrDefault();

                if (customEditor != null && !string.IsNullOrWhiteSpace(customEditor.EditorTypeName))
                {
                    var type = ReflectionHelper.GetType(customEditor.EditorTypeName);

                    if (type != null)
                        return repositoryItem = CreateCustomEditor(customEditor, type);
                }
                // Entries of an expanded list shown as rows get a delete button that removes the
                // entry; this needs the grid, so without one the row falls through to later
                // checks.
                if (control != null && pDesc is ListItemPropertyDescriptor)
                {
                    return repositoryItem = CreateActionSelectionButtonEditor();
                }


                // The converter type is resolved from its name with Type.GetType, so the name must
                // be resolvable that way for either converter branch to match.
                var typeConverter = pDesc.Attributes.OfType<TypeConverterAttribute>().FirstOrDefault();
                // The list-converter case is checked first and only when a grid exists. With a
                // grid, such properties get the add-item editor; without one they go on to the
                // general expandable check below.
                if (control != null && !string.IsNullOrWhiteSpace(typeConverter?.ConverterTypeName))
                {
                    // If it is a list expandable object converter, support adding list items
                    if (typeof(ListExpandableObjectConverter).IsAssignableFrom(Type.GetType(typeConverter.ConverterTypeName)))
                        return repositoryItem = CreateActionListEditor();
                }

                // This return does not assign repositoryItem, so the finally block sees null and
                // no read-only, password or format attribute is applied to this editor.
                if (!string.IsNullOrWhiteSpace(typeConverter?.ConverterTypeName))
                {
                    // If it is a expandable object converter, it is very specialised and would be best just sent to the grid to render
                    if (typeof(ExpandableObjectConverter).IsAssignableFrom(Type.GetType(typeConverter.ConverterTypeName))
                        || typeof(ExpandableReferenceConverter).IsAssignableFrom(Type.GetType(typeConverter.ConverterTypeName)))
                        return CreateActionExpandableListLinkEditor();
                }


                // The first combo-box attribute found decides between a plain combo and a checked
                // combo, inside CreateComboBoxEdit.
                var comboBox = pDesc.Attributes.OfType<ComboBoxEditorBaseAttribute>().FirstOrDefault();
                if (comboBox != null)
                {
                    return repositoryItem = CreateComboBoxEdit(comboBox);
                }


                // A time attribute with an edit mask gives a TimeSpan spin editor; without a mask
                // it gives a plain time editor (see CreateTimeEditor).
                var timeEd = pDesc.Attributes.OfType<TimeEditorAttribute>().FirstOrDefault();
                if (timeEd != null)
                {
                    var r = CreateTimeEditor(timeEd);
                    return repositoryItem = r;
                }

                var dateEd = pDesc.Attributes.OfType<DateEditorAttribute>().FirstOrDefault();
                if (dateEd != null)
                {
                    // The property type picks the editor: a DateTimeOffset type gets the offset
                    // editor and anything else gets the DateTime editor. Nullability comes from
                    // Nullable.GetUnderlyingType; for example, a DateTime? property gives nullable
                    // = true, so the empty value is null rather than DateTime.MinValue.
                    var r = Misc.IsDateTimeOffsetType(pDesc.PropertyType)
                        ? CreateDateTimeOffsetEditor(dateEd.EditTime,
                            Nullable.GetUnderlyingType(pDesc.PropertyType) != null)
                        : CreateDateTimeEditor(dateEd.EditTime, Nullable.GetUnderlyingType(pDesc.PropertyType) != null);
                    return repositoryItem = r;
                }

                var memoEditAttrib = pDesc.Attributes.OfType<MemoTextEditAttribute>().FirstOrDefault();
                var dataType = pDesc.Attributes.OfType<DataTypeAttribute>().FirstOrDefault();
                // Either the memo attribute or a DataType of MultilineText turns the property into
                // a multi-line memo editor.
                if (memoEditAttrib != null || (dataType != null && dataType.DataType == DataType.MultilineText))
                {
                    var r = CreateMemoTextEditor();
                    return repositoryItem = r;
                }

                if (pDesc.Attributes.OfType<IpAddressAttribute>().Any())
                {
                    var r = CreateIPAddressEditor();
                    return repositoryItem = r;
                }

                // Like the expandable-converter branch, this returns without assigning
                // repositoryItem, so attribute settings are not applied to the hyperlink editor.
                var hyperLink = pDesc.Attributes.OfType<HyperLinkAttribute>().FirstOrDefault();
                if (hyperLink != null)
                    return CreateHyperLinkEditor(hyperLink);

                var propertySelectorEditor = pDesc.Attributes.OfType<PropertySelectorEditorAttribute>().FirstOrDefault();

                if (propertySelectorEditor != null)
                {
                    var r = CreatePropertySelectorEditor(pDesc, propertySelectorEditor);
                    return repositoryItem = r;
                }

                var displayFormatAttribute = pDesc.Attributes.OfType<DisplayFormatInOutAttribute>().FirstOrDefault();
                // Only the exact marker string "Numeric X" selects the hexadecimal editor.
                // ApplyAttributeSettings excludes the same string, so it is never copied into an
                // editor's format string.
                if (displayFormatAttribute != null &&
                    displayFormatAttribute.DataFormatString.Equals("Numeric X"))
                {
                    var r = CreateDisplayFormatEditor(displayFormatAttribute);
                    return repositoryItem = r;
                }

                var entityAttrib = pDesc.Attributes.OfType<EntityTypeAttribute>().FirstOrDefault();
                // The entity-type selector applies only to properties whose type is System.Type;
                // the same attribute on any other property type is ignored here.
                if (entityAttrib != null && pDesc.PropertyType.Equals(typeof(Type)))
                {
                    var editor = CreateEntityModifyImageSelectionButtonEditor(entityAttrib);

                    return repositoryItem = editor;
                }

                if (pDesc.Attributes.OfType<FilePathAttribute>().Any())
                {
                    return repositoryItem = CreateFilePathButtonEditor();
                }

                if (pDesc.Attributes.OfType<FormatStringAttribute>().Any())
                {
                    return repositoryItem = CreateFormatStringButtonEditor();
                }

                if (pDesc.Attributes.OfType<SiferSerialAttribute>().Any())
                {
                    return repositoryItem = CreateSiferSerialButtonEditor();
                }

                // Identifier attributes are checked in this order: open custom-field identifiers,
                // then fixed ones, then filter expressions. A property with several of these gets
                // the first match.
                var cfieldIdAttrib = pDesc.Attributes.OfType<CustomFieldIdentifierAttribute>().FirstOrDefault();
                if (cfieldIdAttrib != null)
                {
                    return repositoryItem = CreateCustomFieldIdentifierButtonEditor(cfieldIdAttrib);
                }

                var fcfieldIdAttrib = pDesc.Attributes.OfType<FixedCustomFieldIdentifierAttribute>().FirstOrDefault();
                if (fcfieldIdAttrib != null)
                {
                    return repositoryItem = CreateFixedCustomFieldIdentifierButtonEditor(fcfieldIdAttrib);
                }

                var filterExpressionAttrib = pDesc.Attributes.OfType<FilterExpressionEditAttribute>().FirstOrDefault();
                if (filterExpressionAttrib != null)
                {
                    return repositoryItem = CreateFilterExpressionButtonEditor(filterExpressionAttrib);
                }

                // Lists whose element type is ReviewBase.Transitions get the transitions tree
                // editor; the first generic argument is read only after IsGenericList has passed.
                if (Misc.IsGenericList(pDesc.PropertyType) && typeof(ReviewBase.Transitions).Equals(pDesc.PropertyType.GetGenericArguments()[0]))
                {
                    return repositoryItem = CreateRepositoryItemTransitionsAllowedTreeList(pDesc);
                }

                // The type-based fallback may return null, meaning no specific editor was chosen
                // for the property.
                return repositoryItem = CreateRepositoryItemForShowType(pDesc.PropertyType);
            }
            finally
            {
                // This runs on every exit after the null check, including when a branch throws,
                // and it always works on the same instance that is returned.
                ApplyAttributeSettings(repositoryItem, pDesc);
            }
        }

        /// <summary>
        /// Returns an editor for values that are Action or Reader (or derive from them), checking
        /// Action first, and returns null for every other type.
        /// </summary>
        private RepositoryItem GetRepositoryItemForKnownType(Type showType)
        {
            if (typeof(Action).IsAssignableFrom(showType))
                return CreateActionEditor();
            if (typeof(Reader).IsAssignableFrom(showType))
                return CreateReaderEditor();

            return null;
        }

        /// <summary>
        /// The type checks are ordered: entity references, enums, filter expressions, DateTime,
        /// DateTimeOffset, time zones, modem ports, task actions, entity lists, colours, expandable
        /// converters, fonts, other lists, other complex types. The first match wins, and null is
        /// returned when none applies.
        /// </summary>
        private RepositoryItem CreateRepositoryItemForShowType(Type showType)
        {
            if (typeof(IPermissionableObject).IsAssignableFrom(showType) ||
                typeof(INonPermissionableEditableObject).IsAssignableFrom(showType) ||
                typeof(IDBObjectStubProvider).IsAssignableFrom(showType))
            {
                // Permissionable objects, non-permissionable editable objects and stub providers
                // all share the hyperlink-style entity picker.
                return CreateRepositoryItemIRHyperlinkEdit();
            }

            if (showType.IsEnum)
                return CreateImageComboBox(showType);


            if (typeof(FilterExpression).IsAssignableFrom(showType))
                return CreateFilterExpressionButtonEditor(new FilterExpressionEditAttribute(typeof(Review)));

            if (Misc.IsDateTimeType(showType))
                return CreateDateTimeEditor(true, Nullable.GetUnderlyingType(showType) != null);

            if (Misc.IsDateTimeOffsetType(showType))
                return CreateDateTimeOffsetEditor(true, Nullable.GetUnderlyingType(showType) != null);

            if (typeof(TimeZoneInfo).IsAssignableFrom(showType))
                return CreateTimeZoneInfoEditor();

            if (typeof(ModemPortIdentifier).IsAssignableFrom(showType))
                return CreateModemPortIdentifierEditor();

            if (typeof(TaskAction).IsAssignableFrom(showType))
                return CreateTaskActionEditor();

            if (Misc.IsGenericList(showType))
            {
                var containType = showType.GetGenericArguments()[0];
                // A list gets the entity collection editor when its element is an abstract
                // DBObject type or is not dynamically created. The registry lookup runs only when
                // the first test fails. Lists that do not match fall to the generic collection
                // button further down.
                if ((typeof(DBObject).IsAssignableFrom(containType) && containType.IsAbstract) ||
                    !EntityInfo.Registry.GetTypeInfo(containType).IsDynamicallyCreated)
                    return CreateRepositoryItemEntityCollectionEdit();
            }

            if (typeof(Color).IsAssignableFrom(showType))
                return CreateColourPickerEditor();

            // This reads the converter declared on the type itself rather than on the property, so
            // expandable types get the link editor even when the property carries no attribute.
            var typeConverter =
                AttributeHelper.GetFirstCustomAttribute<TypeConverterAttribute>(TypeDescriptor.GetAttributes(showType));
            if (!string.IsNullOrWhiteSpace(typeConverter?.ConverterTypeName))
            {
                // If it is a expandable object converter, it is very specialised and would be best just sent to the grid to render
                if (typeof(ExpandableObjectConverter).IsAssignableFrom(Type.GetType(typeConverter.ConverterTypeName))
                    || typeof(ExpandableReferenceConverter).IsAssignableFrom(Type.GetType(typeConverter.ConverterTypeName)))
                    return CreateActionExpandableListLinkEditor();
            }

            if (typeof(FontFamily).IsAssignableFrom(showType))
            {
                return CreateFontComboBox();
            }

            // Any list still unmatched, such as one of dynamically created non-abstract types,
            // gets the ellipsis button that opens the collection form.
            if (Misc.IsGenericList(showType))
                return CreateCollectionButtonEditor();


            // complex types get a button that opens an item editor
            if (!Misc.IsSimpleType(showType) &&
                AttributeHelper.GetFirstCustomAttribute<TypeConverterAttribute>(TypeDescriptor.GetAttributes(showType)) == null)
            {
                // A complex type with no type converter gets a hidden-text button that opens the
                // generic property editor form on its current value.
                return CreateDefaultButtonEditorTypeText();
            }

            return null;
        }

        /// <summary>
        /// Used for a bare type with no descriptor, so no attribute checks run and
        /// ApplyAttributeSettings is not applied to the result.
        /// </summary>
        public RepositoryItem GetRepositoryItemForType(Type showType)
        {
            return GetRepositoryItemForKnownType(showType) ?? CreateRepositoryItemForShowType(showType);
        }

        public RepositoryItem GetLayoutItem(LayoutElementBindingInfo bindingInfo, BindingSource bindingSource)
        {
            // Only the bound property's descriptor decides the editor, through the same chain used
            // for grid rows.
            return CreateRepositoryItem(bindingInfo.DataInfo.PropertyDescriptor);
        }

        public RepositoryItem GetRowItem(RowProperties rowProperties)
        {
            // Predicate rows depend on the action in the parent row. For example, a predicate
            // under an Action row gets a predicate editor set up for that action's ActionType. If
            // the parent cell does not hold an Action, the normal chain runs. This method reads
            // the grid without a null check, so it needs one.
            if (typeof(ActionPredicate).IsAssignableFrom(rowProperties.RowType))
            {
                var action = control.GetCellValue(rowProperties.Row.ParentRow, 0) as Action;
                if (action != null)
                    return CreateActionPredicateEditor(action.ActionType);
            }

            return CreateRepositoryItem(control.GetPropertyDescriptor(rowProperties.Row));
        }

        /// <summary>
        /// Item text is the family name and the item value is the FontFamily object; installed
        /// families are read each time the editor is created.
        /// </summary>
        private static RepositoryItem CreateFontComboBox()
        {
            var r = new RepositoryItemImageComboBoxEx();

            foreach (var fontFamily in FontFamily.Families)
            {
                r.Items.Add(new ImageComboBoxItem(fontFamily.Name, fontFamily));
            }

            return r;
        }

        private RepositoryItem CreateRepositoryItemEntityCollectionEdit()
        {
            // The button handler reads the focused row from the grid, so it is attached only when
            // a grid exists; otherwise the editor has no press behaviour from this factory.
            var repositoryItem = new RepositoryItemEntityCollectionEdit();
            if (control != null)
                repositoryItem.ButtonPressed += RepositoryItem_EntityCollectionPropertyEditorButtonPressed;
            return repositoryItem;
        }

        private static RepositoryItemReviewTransitionsEditor CreateRepositoryItemTransitionsAllowedTreeList(PropertyDescriptor pDesc)
        {
            var repositoryItem = new RepositoryItemReviewTransitionsEditor();
            var treeFilterAttrib = pDesc.Attributes.OfType<TransitionTreeFilterAttribute>().FirstOrDefault();
            // Without the filter attribute, Criteria is left unset. With it, the tree is limited
            // to transitions whose categories are listed in the attribute.
            if (treeFilterAttrib != null)
            {
                repositoryItem.Criteria = Filter.AnyOf("Transition",
                    TransitionMetadataOracle.GetTransitionsFromCategories(
                        treeFilterAttrib.IncludedCategories));
            }

            return repositoryItem;
        }

        /// <summary>
        /// Public and static, so other code can apply the same attribute rules to an editor built
        /// elsewhere; a null editor makes it a no-op.
        /// </summary>
        public static void ApplyAttributeSettings(RepositoryItem repositoryItem, PropertyDescriptor pDesc)
        {
            if (repositoryItem == null)
                return;
            var editorText = repositoryItem as RepositoryItemTextEdit;
            // The password flag takes effect only on text-based editors; for other editor kinds
            // the attribute is ignored.
            if (pDesc.Attributes.OfType<PasswordPropertyTextAttribute>().FirstOrDefault()?.Password ?? false)
            {
                if (editorText != null)
                    editorText.UseSystemPasswordChar = true;
            }

            // ReadOnly is only ever set to true here and never cleared, so an editor already
            // read-only stays so whatever the attribute says.
            if (pDesc.Attributes.OfType<ReadOnlyAttribute>().FirstOrDefault()?.IsReadOnly ?? false)
                repositoryItem.ReadOnly = true;

            var displayFormatAttb = pDesc.Attributes.OfType<DisplayFormatAttribute>().FirstOrDefault();
            if (displayFormatAttb != null)
            {
                // NullText is copied even when NullDisplayText is null or empty, which replaces
                // any null text the editor was created with.
                repositoryItem.NullText = displayFormatAttb.NullDisplayText;

                // An empty format string or the "Numeric X" marker leaves the formats alone. The
                // edit format receives the same string only when ApplyFormatInEditMode is set, so
                // otherwise editing shows the unformatted value.
                if (!string.IsNullOrEmpty(displayFormatAttb.DataFormatString) &&
                    !displayFormatAttb.DataFormatString.Equals("Numeric X"))
                {
                    repositoryItem.DisplayFormat.FormatString = displayFormatAttb.DataFormatString;
                    if (displayFormatAttb.ApplyFormatInEditMode)
                        repositoryItem.EditFormat.FormatString = displayFormatAttb.DataFormatString;
                }
            }
        }

        /// <summary>
        /// Editor for properties using a <see cref="ListExpandableObjectConverter"/>; its button adds a new item to the list.
        /// </summary>
        private RepositoryItemButtonEdit CreateActionListEditor()
        {
            var repositoryItemButtonEdit = new RepositoryItemButtonEdit();

            // The text box is hidden and the default buttons are replaced by a single right-arrow
            // button, so the cell shows only the item count from ItemCount_CustomDisplayText.
            repositoryItemButtonEdit.TextEditStyle = TextEditStyles.HideTextEditor;
            repositoryItemButtonEdit.Buttons.Clear();
            repositoryItemButtonEdit.Buttons.Add(new EditorButton { Kind = ButtonPredefines.Right });
            if (control != null)
            {
                repositoryItemButtonEdit.ButtonPressed += (sender, args) =>
                {
                    if (args.Button.Kind != ButtonPredefines.Right)
                        return;

                    if (!(sender is BaseEdit editBox) || !(editBox.EditValue is IList items))
                        return;

                    // The new element's type is the list's first generic argument, built with its
                    // parameterless constructor, so the list must be a generic type whose element
                    // type can be created that way. For example, a list holding 2 items holds 3
                    // after one press and then shows "3 Items".
                    items.Add(Activator.CreateInstance(items.GetType().GetGenericArguments().First()));
                    // UpdateData refreshes the grid so the added element appears as a row, and
                    // expanding the focused row then shows it without a further click.
                    control.UpdateData();

                    if (control.FocusedRow != null)
                        control.FocusedRow.Expanded = true;
                };
            }
            repositoryItemButtonEdit.CustomDisplayText += ItemCount_CustomDisplayText;
            return repositoryItemButtonEdit;
        }

        private RepositoryItemButtonEdit CreateActionSelectionButtonEditor()
        {
            var repositoryItemButtonEdit = new RepositoryItemButtonEdit();
            repositoryItemButtonEdit.TextEditStyle = TextEditStyles.HideTextEditor;
            repositoryItemButtonEdit.Buttons.Clear();
            // A single delete button replaces the defaults, and the text box is hidden, so the row
            // can only be removed.
            repositoryItemButtonEdit.Buttons.Add(new EditorButton { Kind = ButtonPredefines.Delete });

            if (control != null)
            {
                repositoryItemButtonEdit.ButtonPressed += (sender, args) =>
                {
                    if (args.Button.Kind != ButtonPredefines.Delete)
                        return;

                    // The descriptor of the focused row supplies both the owning list and this
                    // entry's index. If the focused row is not a list item, nothing is removed,
                    // but the grid is still refreshed.
                    var listItemPropDesc = control.GetPropertyDescriptor(control.FocusedRow) as ListItemPropertyDescriptor;
                    if (listItemPropDesc != null)
                    {
                        listItemPropDesc.List.RemoveAt(listItemPropDesc.Index);
                    }
                    control.UpdateData();
                };
            }

            return repositoryItemButtonEdit;
        }

        private RepositoryItemButtonEdit CreateActionExpandableListLinkEditor()
        {
            var repositoryItemButtonEdit = new RepositoryItemButtonEdit();
            repositoryItemButtonEdit.TextEditStyle = TextEditStyles.HideTextEditor;
            // The ellipsis handler is attached in both cases. With a grid the buttons are cleared,
            // so the row relies on the grid's own expansion; without a grid the default button
            // opens the item editor.
            repositoryItemButtonEdit.ButtonPressed += EditItem_ButtonPressed;
            if (control != null)
                repositoryItemButtonEdit.Buttons.Clear();
            return repositoryItemButtonEdit;
        }

        private RepositoryItemButtonEdit CreateDefaultButtonEditorTypeText()
        {
            // Text is hidden, so the cell shows the value's display text and the default button is
            // the only way to edit.
            var repositoryItemButtonEdit = new RepositoryItemButtonEdit
            {
                TextEditStyle = TextEditStyles.HideTextEditor
            };
            repositoryItemButtonEdit.ButtonPressed += EditItem_ButtonPressed;
            return repositoryItemButtonEdit;
        }

        private RepositoryItemImageComboBox CreateImageComboBox(Type enumType)
        {
            var result = new RepositoryItemImageComboBox();
            // Items come from ActionHelpers for the enum type, and with a grid each selection is
            // posted at once and the columns are refitted.
            ActionHelpers.PopulateEnumItems(result, enumType);

            if (control != null)
            {
                result.SelectedValueChanged += PostAndFit;
            }

            return result;
        }

        private RepositoryItemIRHyperlinkEdit CreateRepositoryItemIRHyperlinkEdit()
        {
            var editor = new RepositoryItemIRHyperlinkEdit();
            if (control != null)
            {
                editor.ButtonPressed += (sender, args) =>
                {
                    // The delete button clears the value and the ellipsis button opens the entity
                    // search; the editor is closed afterwards either way, including when the
                    // search is cancelled.
                    var editBox = (HyperLinkEdit)sender;
                    if (args.Button.Kind == ButtonPredefines.Delete)
                    {
                        editBox.EditValue = null;
                    }
                    else if (args.Button.Kind == ButtonPredefines.Ellipsis &&
                             FindEntityForm.SelectObject(control.GetPropertyDescriptor(control.FocusedRow), out object result,
                                 ItemEditorForm.FindOwnerDataSource(control), null, 0, null,
                                 FindEntityForm.CategoryLoadMode.Combined))
                    {
                        editBox.EditValue = result;
                    }

                    control.CloseEditor();
                };
                editor.ParseEditValue += (sender, e) =>
                {
                    // A picked DBObject is wrapped only when the property type is a stub provider.
                    // In that case a new provider of the property type is created with its
                    // parameterless constructor and holds the object as StubValue, so the property
                    // receives the provider rather than the entity.
                    var type = control?.GetPropertyDescriptor(control.FocusedRow);

                    if (type == null || !typeof(IDBObjectStubProvider).IsAssignableFrom(type.PropertyType))
                        return;

                    var dataObject = e.Value as DBObject;
                    if (dataObject == null)
                    {
                        return;
                    }

                    var provider = Activator.CreateInstance(type.PropertyType) as IDBObjectStubProvider;
                    provider.StubValue = dataObject;
                    e.Value = provider;
                    e.Handled = true;
                };
            }
            // Attached with or without a grid. Clicking the link opens the entity's own editor by
            // its type and identity, and only when the value is a DBObject.
            editor.OpenLink += (sender, args) =>
            {
                var editBox = sender as HyperLinkEdit;

                if (editBox == null || !(editBox.EditValue is DBObject))
                    return;

                ClientMetadataHolder.Instance.EditEntityItem(editBox.EditValue.GetType(), ORMUtilities.GetEntityIdentity(editBox.EditValue), true);
                args.Handled = true;
            };

            // The reverse of the parse step above: a stored stub provider is displayed as its
            // wrapped StubValue, so the cell shows the entity rather than the provider object.
            editor.FormatEditValue += (sender, e) =>
            {
                var provider = e.Value as IDBObjectStubProvider;
                if (provider == null)
                    return;

                e.Value = provider.StubValue;
                e.Handled = true;
            };
            return editor;
        }

        private RepositoryItemColorEdit CreateColourPickerEditor()
        {
            var editor = new RepositoryItemColorEdit();
            return editor;
        }

        /// <summary>
        /// Shared by the Action and Reader editors: the combo lists the enum's values while the
        /// stored value is an entity, and callers add the handlers that convert between the two.
        /// Only without a grid is an explicit ellipsis button added.
        /// </summary>
        private RepositoryItemImageComboBoxEx CreateEntityModifyImageSelectionButtonEditor(ImageCollection images, Type EnumType)
        {
            var repositoryItem = new RepositoryItemImageComboBoxEx();

            if (control == null)
            {
                repositoryItem.Buttons.Add(new EditorButton(ButtonPredefines.Ellipsis));
            }
            repositoryItem.ButtonPressed += EditItem_ButtonPressed;

            // Without an entity registry the combo is returned with no images and no items.
            if (!EntityInfo.HasRegistry)
                return repositoryItem;

            repositoryItem.SmallImages = images;
            // Each enum value becomes an item with its description text, the enum value itself and
            // an image index looked up in the registry.
            foreach (Enum eVal in Enum.GetValues(EnumType))
                repositoryItem.Items.Add(new ImageComboBoxItem(EnumDescriptionTypeConverter.GetEnumDescription(eVal), eVal,
                    EntityInfo.Registry.ActionImages.IndexOf(eVal)));
            return repositoryItem;
        }

        private RepositoryItemImageComboBoxEx CreateActionEditor()
        {
            var editor = CreateEntityModifyImageSelectionButtonEditor(EntityInfo.Registry.ActionImages.Images, typeof(ActionType));

            // The stored value is an Action rather than an ActionType, so the image index is
            // worked out from the action's type each time the cell is drawn.
            editor.CustomImageIndex += (sender, args) =>
            {
                var action = args.Value as Action;
                if (action == null)
                    return;
                args.ImageIndex = EntityInfo.Registry.ActionImages.IndexOf(action.ActionType);
            };


            if (control != null)
            {
                editor.EditValueChanged += PostAndFit;
            }


            // Choosing an ActionType in the list replaces the value with a new Action of that
            // type, so settings of the previous action are not carried over. A new value that is
            // not an ActionType, such as an existing Action, passes through unchanged.
            editor.EditValueChanging += (sender, args) =>
            {
                object eVal = args.NewValue;

                ActionType actionType;
                if (eVal is ActionType)
                {
                    actionType = (ActionType)eVal;
                }
                else
                {
                    return;
                }

                var action = Action.CreateAction(actionType);

                // New actions start with OnAssert set to Assert and OnDeAssert set to Deassert; if
                // CreateAction returns null, the new value becomes null.
                if (action != null)
                {
                    //Setup Default properties
                    action.OnAssert = ActionPredicate.Assert;
                    action.OnDeAssert = ActionPredicate.Deassert;
                }
                args.NewValue = action;
            };
            // The cell shows the description of the action's type, such as the same text its list
            // item shows, instead of the Action object's own string.
            editor.CustomDisplayText += (sender, args) =>
            {
                var action = args.Value as Action;
                if (action == null)
                    return;
                args.DisplayText = EnumDescriptionTypeConverter.GetEnumDescription(action.ActionType);
            };

            return editor;
        }

        private RepositoryItemImageComboBoxEx CreateReaderEditor()
        {
            var editor = CreateEntityModifyImageSelectionButtonEditor(EntityInfo.Registry.ReaderImages.Images, typeof(ReaderHardwareType));

            // This mirrors the Action editor: the value is a Reader, and its image and text come
            // from its ReaderType.
            editor.CustomImageIndex += (sender, args) =>
            {
                var reader = args.Value as Reader;
                if (reader == null)
                    return;

                args.ImageIndex = EntityInfo.Registry.ReaderImages.IndexOf(reader.ReaderType);
            };
            if (control != null)
            {
                editor.EditValueChanged += PostAndFit;
            }
            // Choosing a ReaderHardwareType replaces the value with a new Reader of that type;
            // values of any other kind pass through unchanged.
            editor.EditValueChanging += (sender, args) =>
            {
                object eVal = args.NewValue;
                ReaderHardwareType readerType;
                if (eVal is ReaderHardwareType)
                {
                    readerType = (ReaderHardwareType)eVal;
                }
                else
                {
                    return;
                }

                var reader = Reader.CreateReader(readerType);
                args.NewValue = reader;
            };
            editor.CustomDisplayText += (sender, args) =>
            {
                var r = args.Value as Reader;
                if (r == null)
                    return;
                args.DisplayText = EnumDescriptionTypeConverter.GetEnumDescription(r.ReaderType);
            };
            return editor;
        }

        /// <summary>
        /// Posts the editor's value into the grid at once and refits the columns to the new text;
        /// it is attached only when a grid exists, since it calls the grid directly.
        /// </summary>
        private void PostAndFit(object sender, EventArgs e)
        {
            control.PostEditor();
            control.BestFit();
        }

        private static RepositoryItem CreateComboBoxEdit(ComboBoxEditorBaseAttribute comboBoxAttribute)
        {
            // Checked combo attributes are handed off before any plain-combo setup, so none of the
            // settings below apply to them.
            var comboBoxAttribute1 = comboBoxAttribute as CheckedComboBoxEditorAttribute;
            if (comboBoxAttribute1 != null)
                return CreateCheckedComboBoxEdit(comboBoxAttribute1);

            var repositoryItem = new RepositoryItemComboBox();
            var options = new Dictionary<object, string>();

            if (comboBoxAttribute.EnumType != null)
            {
                // For an enum, the key is the value's name string and the text is its description.
                // For example, a value named Red described as "Bright red" stores "Red" in the
                // property and shows "Bright red".
                foreach (Enum enumVal in Enum.GetValues(comboBoxAttribute.EnumType))
                    options[enumVal.ToString()] = Misc.Description(enumVal);
            }
            else
            {
                options = comboBoxAttribute.Items;
            }
            // A null item dictionary returns the combo with no items, no display handlers and no
            // Tag.
            if (options == null)
                return repositoryItem;

            // Items are added in order of their display text, but the item values are the keys, so
            // the property receives the key and never the text.
            foreach (var option in options.OrderBy(x => x.Value))
                repositoryItem.Items.Add(option.Key);

            // Only a ComboBoxEditorAttribute sets the edit style. AllowCustomValue allows typed
            // values that are not in the list; otherwise typing is hidden and only listed items
            // can be picked.
            if (comboBoxAttribute is ComboBoxEditorAttribute com)
                repositoryItem.TextEditStyle = com.AllowCustomValue
                                                                       ? TextEditStyles.Standard
                                                                       : TextEditStyles.HideTextEditor;

            repositoryItem.CustomItemDisplayText += (sender, args) =>
            {
                var editor = sender as ComboBoxEdit;
                Dictionary<object, string> displayOptions;

                // Dropdown items get their text from the dictionary stored in the editor's Tag;
                // keys not found keep their default text.
                if (editor == null ||
                    (displayOptions = editor.Properties.Tag as Dictionary<object, string>) == null)
                    return;

                string result;
                if (displayOptions.TryGetValue(args.Value, out result))
                    args.DisplayText = result;
            };
            repositoryItem.CustomDisplayText += (sender, args) =>
            {
                var displayType = sender as RepositoryItemComboBox;
                Dictionary<object, string> displayOptions;

                // The closed cell uses the same lookup through the repository item's Tag, so the
                // list and the cell show the same text for a key.
                if (displayType == null ||
                    (displayOptions = displayType.Tag as Dictionary<object, string>) == null)
                    return;

                string result;
                if (displayOptions.TryGetValue(args.Value, out result))
                    args.DisplayText = result;
            };
            //Allows us to lookup the translateions.

            repositoryItem.Tag = options;
            return repositoryItem;
        }

        private RepositoryItemButtonEdit CreateCollectionButtonEditor()
        {
            var repositoryItemButtonEdit = new RepositoryItemButtonEdit();
            repositoryItemButtonEdit.TextEditStyle = TextEditStyles.HideTextEditor;
            repositoryItemButtonEdit.Buttons.Clear();
            // The default buttons are replaced by one ellipsis button, and with a grid it opens
            // the collection form for the list held in the cell.
            repositoryItemButtonEdit.Buttons.Add(new EditorButton { Kind = ButtonPredefines.Ellipsis });

            if (control != null)
            {
                repositoryItemButtonEdit.ButtonPressed += RepositoryItem_CollectionPropertyEditorButtonPressed;
            }
            repositoryItemButtonEdit.CustomDisplayText += ItemCount_CustomDisplayText;
            return repositoryItemButtonEdit;
        }

        private static RepositoryItem CreateCheckedComboBoxEdit(CheckedComboBoxEditorAttribute item)
        {
            var repositoryItem = new RepositoryItemCheckedImageComboBoxEdit();

            // Enum types are filled by ActionHelpers. Otherwise items are added in order of
            // display text, with the key as the checked value and the text as its caption. Items
            // is cast to a dictionary, so it must be one.
            repositoryItem.SelectAllItemVisible = item.AllowSelectAll;
            if (item.EnumType != null)
            {
                ActionHelpers.PopulateCheckedEnumItems(repositoryItem, item.EnumType);
            }
            else if (item.Items != null)
            {
                foreach (var option in ((Dictionary<object, string>)item.Items).OrderBy(x => x.Value))
                    repositoryItem.Items.Add(option.Key, option.Value);
            }

            return repositoryItem;
        }

        private static RepositoryItemTimeEdit CreateTimeEditor(TimeEditorAttribute timeEditorAttribute)
        {
            // A missing attribute or an empty mask gives a plain time editor; only a mask switches
            // to the TimeSpan editor.
            if (string.IsNullOrEmpty(timeEditorAttribute?.EditMask))
                return new RepositoryItemTimeEdit();

            var repositoryItem = new RepositoryItemTimeSpanEdit { EditMask = timeEditorAttribute.EditMask };
            repositoryItem.Mask.UseMaskAsDisplayFormat = true;
            // The range comes from millisecond values; for example, a MaximumValueMS of 3600000
            // caps input at one hour and a MinimumValueMS of 0 allows down to zero.
            repositoryItem.MaxValue = TimeSpan.FromMilliseconds(timeEditorAttribute.MaximumValueMS);
            repositoryItem.MinValue = TimeSpan.FromMilliseconds(timeEditorAttribute.MinimumValueMS);
            repositoryItem.TimeEditStyle = TimeEditStyle.SpinButtons;
            return repositoryItem;
        }

        private RepositoryItemImageComboBoxEx CreateEntityModifyImageSelectionButtonEditor(EntityTypeAttribute item)
        {
            var repositoryItem = new RepositoryItemImageComboBoxEx();

            // Selectable entity types come from ActionHelpers, which uses the attribute's flag
            // exclusions, type exclusions (null when none are given) and its abstract-type
            // setting.
            ActionHelpers.PopulateEntityItems(repositoryItem, item.ModifyFlagsToExclude,
                item.TypeExcludes != null ? item.TypeExcludes.ToList() : null, item.AllowAbstractTypes);


            return repositoryItem;
        }

        /// <summary>
        /// Shows a numeric value as hexadecimal.
        /// </summary>
        private RepositoryItemTextEdit CreateDisplayFormatEditor(DisplayFormatInOutAttribute item)
        {
            var repositoryItem = new RepositoryItemTextEdit();
            repositoryItem.DisplayFormat.FormatType = FormatType.Numeric;
            // X8 pads to eight hex digits, so 255 shows as 000000FF. The edit format X shows it as
            // FF, and it applies only when the attribute asks for formatting in edit mode.
            repositoryItem.DisplayFormat.FormatString = "X8";

            if (item.ApplyFormatInEditMode)
            {
                repositoryItem.EditFormat.FormatType = FormatType.Numeric;
                repositoryItem.EditFormat.FormatString = "X";
            }

            // With AlphaNumeric input, typing is limited to one or more hexadecimal characters of
            // either case.
            if (item.EditInputFormat == "AlphaNumeric")
            {
                repositoryItem.Mask.EditMask = "[0-9A-Fa-f]+";
                repositoryItem.Mask.MaskType = MaskType.RegEx;
            }

            return repositoryItem;
        }

        private RepositoryItemMemoEdit CreateMemoTextEditor()
        {
            var repositoryItem = new RepositoryItemMemoEdit();
            return repositoryItem;
        }

        private RepositoryItemActionPredicateEditor CreateActionPredicateEditor(ActionType actionType)
        {
            var repositoryItem = new RepositoryItemActionPredicateEditor();
            repositoryItem.SetActionType(actionType);
            return repositoryItem;
        }

        private RepositoryItemTextEdit CreateIPAddressEditor()
        {
            var repositoryItem = new RepositoryItemTextEdit();
            repositoryItem.Mask.MaskType = MaskType.RegEx;
            var R = @"(([01]?[0-9]?[0-9])|(2[0-4][0-9])|(25[0-5]))";

            repositoryItem.Mask.EditMask = R + @"\." + R + @"\." + R + @"\." + R;

            return repositoryItem;
        }

        private RepositoryItemTextEdit CreatePropertySelectorEditor(
            PropertyDescriptor pDesc,
            PropertySelectorEditorAttribute editorAttrib)
        {
            var propertySelector = new RepositoryItemIRPropertySelector
            {
                ShowRootNode = editorAttrib.ShowRootNode
            };

            // A fixed ReferenceType wins. Otherwise, if a property name is given, the reference
            // type is read from the selected object just before each popup, so it follows changes
            // to that property. With neither, the type stays unset.
            if (editorAttrib.ReferenceType != null)
            {
                propertySelector.ReferenceType = editorAttrib.ReferenceType;
            }
            else if (!string.IsNullOrWhiteSpace(editorAttrib.ReferenceTypePropertyName))
            {
                propertySelector.BeforePopup += (sender, args) =>
                {
                    UpdateRepoPropertyReferenceType(
                        sender, args, editorAttrib.ReferenceTypePropertyName);
                };
            }

            // Properties typed as PropertyDescriptor store the descriptor itself; any other type
            // stores the property's name.
            propertySelector.ValueType = typeof(PropertyDescriptor).IsAssignableFrom(pDesc.PropertyType)
                ? ComboValueTypes.PropertyDescriptor
                : ComboValueTypes.PropertyName;
            return propertySelector;
        }

        private static RepositoryItem CreateHyperLinkEditor(HyperLinkAttribute item)
        {
            var repositoryItem = new RepositoryItemHyperLinkEdit();

            // The caption is set only when the attribute gives a non-empty one, so the editor's
            // default caption stays otherwise.
            if (!string.IsNullOrEmpty(item.Caption))
                repositoryItem.Caption = item.Caption;

            repositoryItem.TextEditStyle = TextEditStyles.Standard;
            return repositoryItem;
        }

        private void UpdateRepoPropertyReferenceType(object sender, EventArgs e, string referenceTypePropertyName)
        {
            var editor = sender as IRPropertySelector;

            if (editor == null || control == null) return;
            // The named property is read by reflection from the grid's selected object; a missing
            // object, property or value leaves the editor unchanged.
            var pType = control.SelectedObject?.GetType()?.GetProperty(referenceTypePropertyName)?.GetValue(control.SelectedObject);
            if (pType == null) return;
            // A Type value is used directly, and only when it differs from the current reference
            // type, so an equal value causes no reassignment.
            if (pType is Type typeVal && !typeVal.Equals(editor.Properties.ReferenceType))
            {
                editor.Properties.ReferenceType = typeVal;
                return;
            }

            if (!(pType is string strVal))
                return;
            // A string value must be resolvable by Type.GetType, which for types outside the
            // calling assembly and the core library means an assembly-qualified name; unresolved
            // names leave the editor unchanged.
            var refType = Type.GetType(strVal);
            if (refType != null && !refType.Equals(editor.Properties.ReferenceType))
                editor.Properties.ReferenceType = refType;
        }

        /// <summary>
        /// Accepts three kinds of editor type: a RepositoryItem subtype created directly, a
        /// BaseEdit whose Properties are used, or a Control that implements IDataSourceEditor and
        /// is hosted in a dialog behind a button. Any other type returns null.
        /// </summary>
        private RepositoryItem CreateCustomEditor(CustomEditorTypeAttribute customEditor, Type showType)
        {
            if (typeof(RepositoryItem).IsAssignableFrom(showType))
                return Activator.CreateInstance(showType) as RepositoryItem;
            if (typeof(BaseEdit).IsAssignableFrom(showType))
                return (Activator.CreateInstance(showType) as BaseEdit)?.Properties;
            if (!typeof(Control).IsAssignableFrom(showType) || !typeof(IDataSourceEditor).IsAssignableFrom(showType))
                return null;

            var editorButton = new RepositoryItemButtonEdit();
            editorButton.TextEditStyle = TextEditStyles.HideTextEditor;
            editorButton.Buttons.Clear();
            // The delete button is offered only when the attribute allows setting null, and it is
            // added before the ellipsis button.
            if (customEditor.AllowSettingNull)
                editorButton.Buttons.Add(new EditorButton(ButtonPredefines.Delete));

            editorButton.Buttons.Add(new EditorButton(ButtonPredefines.Ellipsis));

            editorButton.ButtonPressed += (sender, args) =>
            {
                CreateBscButton_Pressed(sender, args, showType);
            };
            return editorButton;
        }

        /// <summary>
        /// Creates editors for custom field properties.
        /// </summary>
        private RepositoryItem GetRepositoryItemForDescriptor(CustomFieldPropertyDescriptor pDesc)
        {
            var listDesc = pDesc as ListPropertyDescriptor;

            if (listDesc != null)
            {
                var listEditor = new RepositoryItemImageComboBoxEx();
                // Each preset pair gives Item2 as the shown text and Item1 as the stored value;
                // non-editable lists hide the text box so only presets can be chosen.
                listEditor.Items.AddRange(listDesc.PresetValues.Select(x => new ImageComboBoxItem(x.Item2, x.Item1))
                    .ToArray());
                listEditor.TextEditStyle = listDesc.Editable ? TextEditStyles.Standard : TextEditStyles.HideTextEditor;
                return listEditor;
            }

            if (pDesc is MemoPropertyDescriptor) // handle memo editors
            {
                return new RepositoryItemMemoEdit();
            }

            if (pDesc is CurrencyPropertyDescriptor) // handle currency
            {
                // The numeric mask "c" formats and edits the value as currency and is also used
                // for display.
                return new RepositoryItemTextEdit
                {
                    Mask =
                    {
                        EditMask = "c",
                        UseMaskAsDisplayFormat = true,
                        MaskType = MaskType.Numeric
                    }
                };
            }

            if (pDesc is GuidPropertyDescriptor)
            {
                // The mask accepts a GUID in 8-4-4-4-12 form with uppercase hexadecimal digits
                // only.
                return new RepositoryItemTextEdit
                {
                    Mask =
                    {
                        EditMask = "[0-9A-F]{8}(-[0-9A-F]{4}){3}-[0-9A-F]{12}",
                        UseMaskAsDisplayFormat = true,
                        MaskType = MaskType.RegEx
                    }
                };
            }

            if (pDesc is DateTimePropertyDescriptor)
            {
                var dtpDesc = (DateTimePropertyDescriptor)pDesc;
                // DateTime custom fields use the DateTimeOffset editor, and nullability comes from
                // the descriptor's property type.
                return CreateDateTimeOffsetEditor(dtpDesc.EditTime, Nullable.GetUnderlyingType(pDesc.PropertyType) != null);
            }

            if (pDesc is TimePropertyDescriptor)
            {
                return new RepositoryItemTimeEdit();
            }

            if (pDesc is ImagePropertyDescriptor)
            {
                // Images are zoomed to fit the cell while keeping their proportions.
                return new ImageRepositoryItem
                {
                    SizeMode = PictureSizeMode.Zoom
                };
            }

            return null;
        }

        private void CreateBscButton_Pressed(object sender, ButtonPressedEventArgs args, Type showType)
        {
            // The host type is checked again when pressed; types that are not an IDataSourceEditor
            // control do nothing.
            if (!typeof(Control).IsAssignableFrom(showType) || !typeof(IDataSourceEditor).IsAssignableFrom(showType))
                return;

            var editBox = (ButtonEdit)sender;

            if (args.Button.Kind == ButtonPredefines.Delete)
            {
                editBox.EditValue = null;
                return;
            }

            if (args.Button.Kind != ButtonPredefines.Ellipsis)
                return;
            // A new editor control is created on each press and shown in a generic dialog titled
            // with the property's display name when a grid supplies one. The dialog's result
            // becomes the new value.
            var editorControl = Activator.CreateInstance(showType) as Control;
            var pDesc = control?.GetPropertyDescriptor(control.FocusedRow);
            editBox.EditValue = GenericEditForm.EditValue(pDesc != null ? pDesc.DisplayName : null, null,
                editorControl, editBox.EditValue);
        }

        private void EditItem_ButtonPressed(object sender, ButtonPressedEventArgs args)
        {
            var editBox = sender as BaseEdit;
            // Only the ellipsis button with a non-null value opens the editor, so an empty value
            // cannot be edited through this button.
            if (args.Button.Kind != ButtonPredefines.Ellipsis || editBox == null || editBox.EditValue == null)
                return;

            // The dialog title is the value type's entity display name, or the translated "Edit
            // Item" when the type has none.
            var result = PropertyEditorForm.ShowEditor(
                AttributeHelper.GetFirstCustomAttribute<EntityDisplayNameAttribute>(editBox.EditValue.GetType(), false)?.DisplayName
                ?? TS.Translate("Edit Item"),
                null, editBox.EditValue, false);
            // The dialog's return value replaces the edit value, and the grid, when present, is
            // refreshed to show nested changes.
            editBox.EditValue = result;
            control?.UpdateData();
        }

        private void ItemCount_CustomDisplayText(object sender, CustomDisplayTextEventArgs args)
        {
            var list = args.Value as IList;
            // Lists show a translated count such as "3 Items"; any other value, including null,
            // shows empty text.
            args.DisplayText = list != null ? TS.TranslateFS("{0} Items", new object[] { list.Count }) : "";
        }

        private static RepositoryItem CreateModemPortIdentifierEditor()
        {
            var editor = new RepositoryItemComboBox();
            editor.CustomDisplayText += (sender, args) =>
            {
                var portId = args.Value as ModemPortIdentifier;

                if (portId == null)
                    return;

                args.DisplayText = portId.ToString();
            };

            // Ports are read once when the editor is created, so ports attached later appear only
            // in editors created afterwards.
            foreach (var name in SerialPort.GetPortNames())
            {
                editor.Items.Add(new ModemPortIdentifier(name));
            }
            return editor;
        }

        private static RepositoryItem CreateTimeZoneInfoEditor()
        {
            var editor = new RepositoryItemComboBox();

            editor.CustomDisplayText += (sender, args) =>
            {
                var tImeZone = args.Value as TimeZoneInfo;

                if (tImeZone == null)
                    return;

                args.DisplayText = tImeZone.DisplayName;
            };

            // Items wrap each system TimeZoneInfo, and the display handler shows its DisplayName
            // rather than the object's string.
            foreach (var name in TimeZoneInfo.GetSystemTimeZones())
            {
                editor.Items.Add(new ComboBoxItem(name));
            }

            return editor;
        }

        private RepositoryItemButtonEdit CreateTaskActionEditor()
        {
            var editor = new RepositoryItemButtonEdit();
            editor.ButtonPressed += (sender, args) =>
            {
                var editBox = (ButtonEdit)sender;

                // Delete clears the value; any other button opens the modal action form, and only
                // OK writes the edited action back.
                if (args.Button.Kind == ButtonPredefines.Delete)
                {
                    editBox.EditValue = null;
                    return;
                }

                using (var actionForm = new EditActionForm())
                {
                    actionForm.DataSource = editBox.EditValue as TaskAction;
                    if (actionForm.ShowDialog() == DialogResult.OK)
                        editBox.EditValue = actionForm.DataSource;
                }

                if (control != null)
                {
                    control.CloseEditor();
                }
            };
            return editor;
        }

        private RepositoryItemButtonEdit CreateFilePathButtonEditor()
        {
            var editor = new RepositoryItemButtonEdit();

            editor.ButtonPressed += (sender, args) =>
            {
                var editBox = (ButtonEdit)sender;

                // The file path attribute is read from the grid's focused row on each press, so
                // this editor needs a grid, and a row without the attribute does nothing.
                var attrib = control.GetPropertyDescriptor(control.FocusedRow)
                    .Attributes.OfType<FilePathAttribute>().FirstOrDefault();
                if (attrib == null)
                    return;
                if (attrib.ShowFolderEditor)
                {
                    using (var folderBrowserDialog = new XtraFolderBrowserDialog())
                    {
                        // The folder dialog starts at the current value when that value is a
                        // string; the file dialog uses the attribute's filter instead.
                        folderBrowserDialog.SelectedPath = editBox.EditValue as string;

                        if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                            editBox.EditValue = folderBrowserDialog.SelectedPath;
                    }
                }
                else
                {
                    using (var fileBrowserDialog = new XtraOpenFileDialog())
                    {
                        fileBrowserDialog.Filter = attrib.FileTypeFilter;

                        if (fileBrowserDialog.ShowDialog() == DialogResult.OK)
                            editBox.EditValue = fileBrowserDialog.FileName;
                    }
                }
            };
            return editor;
        }

        private RepositoryItemButtonEdit CreateFormatStringButtonEditor()
        {
            var editor = new RepositoryItemButtonEdit { TextEditStyle = TextEditStyles.HideTextEditor };

            editor.ButtonPressed += (sender, args) =>
            {
                var editBox = (ButtonEdit)sender;

                if (args.Button.Kind == ButtonPredefines.Delete)
                {
                    // Delete sets an empty string rather than null.
                    editBox.EditValue = string.Empty;
                    return;
                }

                var formatString = editBox.EditValue as string;
                var pInfo = control.GetPropertyDescriptor(control.FocusedRow);
                var formatStringAttributes = pInfo.Attributes.OfType<FormatStringAttribute>();

                // The format type comes from the attribute when it names one; otherwise the
                // property's own type is used.
                if (formatStringAttributes.Any() && formatStringAttributes.FirstOrDefault().FormatType != null)
                {
                    editBox.EditValue = FormatStringEditorForm.EditFormatString(formatString,
                        formatStringAttributes.FirstOrDefault().FormatType);
                    return;
                }

                editBox.EditValue = FormatStringEditorForm.EditFormatString(formatString, pInfo.PropertyType);
            };
            editor.CustomDisplayText += (sender, args) =>
            {
                // Non-blank values are shown through FormatStringConverter; blank or null values
                // keep the default display text.
                if (args.Value != null && !string.IsNullOrWhiteSpace(args.Value.ToString()))
                    args.DisplayText = new FormatStringConverter(null, args.Value.ToString()).GetValue(true);
            };
            // The delete button is added after the handlers and alongside the editor's default
            // buttons.
            editor.Buttons.Add(new EditorButton { Kind = ButtonPredefines.Delete });
            return editor;
        }

        private RepositoryItemButtonEdit CreateSiferSerialButtonEditor()
        {
            var editor = new RepositoryItemButtonEdit();

            editor.ButtonPressed += (sender, args) =>
            {
                var editBox = (ButtonEdit)sender;
                // The prompt uses the grid's selected object; a null result, such as on cancel,
                // leaves the current value.
                var serial = SelectSiferSerialForm.PromptForSerialNumber(control.SelectedObject);

                if (serial != null)
                    editBox.EditValue = serial;
            };
            return editor;
        }

        private RepositoryItemComboBox CreateCustomFieldIdentifierButtonEditor(
            CustomFieldIdentifierAttribute item)
        {
            var editor = new RepositoryItemComboBox();

            // The glyph button creates a new custom field from the focused row's attribute and
            // adds it to the list once saved.
            editor.Buttons.Add(new EditorButton { Kind = ButtonPredefines.Glyph, Caption = "New Field", Width = -1 });
            editor.ButtonClick += (sender, args) =>
            {
                if (args.Button.Kind != ButtonPredefines.Glyph)
                    return;

                // The new definition is pre-filled from the attribute: entity type, optional field
                // type, name, category, default value, notes and clear-on-duplicate. Empty strings
                // leave those fields at their defaults.
                var newCustomField =
                    (CustomFieldDefinition)ClientMetadataHolder.Instance.CreateEntity(typeof(CustomFieldDefinition), 0);

                var intent = control.GetPropertyDescriptor(control.FocusedRow)
                    .Attributes.OfType<CustomFieldIdentifierAttribute>().FirstOrDefault();


                if (intent != null)
                {
                    newCustomField.EntityType = intent.EntityType;
                    if (intent.FieldType.HasValue)
                        newCustomField.FieldType = intent.FieldType.Value;
                    if (!string.IsNullOrEmpty(intent.DefaultName))
                        newCustomField.Name = intent.DefaultName;
                    if (!string.IsNullOrEmpty(intent.DefaultCategory))
                        newCustomField.Category = intent.DefaultCategory;
                    if (intent.DefaultValue != null && intent.DefaultValue as string != string.Empty)
                        newCustomField.DefaultValue = intent.DefaultValue;
                    if (!string.IsNullOrEmpty(intent.DefaultDescription))
                        newCustomField.Notes = intent.DefaultDescription;

                    newCustomField.ClearOnDuplicate = intent.DefaultClearOnDuplicate;
                }


                using (var customFieldEditor = new ItemEditorForm(new ObjectEditorProvider()))
                {
                    customFieldEditor.DataSource = newCustomField;
                    customFieldEditor.ShowDialog();

                    // A definition that is still new after the dialog was not saved, so nothing is
                    // added.
                    if (newCustomField.IsNew())
                        return;

                    // A saved field whose type was changed away from the required type is not
                    // offered, since the list holds only fields of that type.
                    if (intent.FieldType.HasValue)
                    {
                        if (newCustomField.FieldType != intent.FieldType.Value)
                        {
                            return;
                        }
                    }

                    var cBox = sender as ComboBoxEdit;
                    cBox.Properties.Items.Add(newCustomField.KeyIdentifier);
                    cBox.EditValue = newCustomField.KeyIdentifier;
                }
            };

            var properties = TypeDescriptor.GetProperties(item.EntityType);
            editor.Items.Clear();
            // Existing custom fields of the entity type are listed only when the attribute has a
            // field type and it matches; with no field type set, the list starts empty.
            foreach (var customFieldDescriptor in properties.OfType<CustomFieldPropertyDescriptor>())
            {
                if (item.FieldType.HasValue &&
                    customFieldDescriptor.CachedCustomFieldDefinition.FieldType == item.FieldType)
                    editor.Items.Add(customFieldDescriptor.Name);
            }
            return editor;
        }

        private RepositoryItemComboBox CreateFixedCustomFieldIdentifierButtonEditor(
            FixedCustomFieldIdentifierAttribute item)
        {
            var editor = new RepositoryItemComboBox();
            editor.TextEditStyle = TextEditStyles.HideTextEditor;
            editor.Buttons.Add(new EditorButton { Kind = ButtonPredefines.Delete });
            editor.Buttons.Add(new EditorButton { Kind = ButtonPredefines.Glyph, Caption = "Create", Width = -1 });

            editor.ButtonClick += (sender, args) =>
            {
                var cBox = sender as ComboBoxEdit;

                // Delete clears the value to an empty string, and because delete is not the glyph
                // button, the handler stops there.
                if (args.Button.Kind == ButtonPredefines.Delete)
                    cBox.EditValue = "";

                if (args.Button.Kind != ButtonPredefines.Glyph)
                    return;

                // The list holds at most the one matching field, so when it is present the Create
                // button just selects it.
                if (cBox.Properties.Items.Count > 0)
                {
                    cBox.EditValue = cBox.Properties.Items[0];
                    return;
                }

                var attrib =
                    control.GetPropertyDescriptor(control.FocusedRow)
                        .Attributes.OfType<FixedCustomFieldIdentifierAttribute>()
                        .FirstOrDefault();

                // Otherwise the definition is looked up on the server by key; when absent, it is
                // created from the attribute's fixed settings and saved at once before being
                // selected.
                var definition = ClientContext.ClientSession.DataServices.Query<CustomFieldDefinition>()
                    .Where(cf => cf.KeyIdentifier == attrib.KeyName)
                    .FirstOrDefault();

                if (definition == null)
                {
                    // create the field from the fixed definition
                    definition = (CustomFieldDefinition)ClientMetadataHolder.Instance.CreateEntity(typeof(CustomFieldDefinition), 0);
                    definition.FieldType = attrib.FieldType;
                    definition.EntityType = attrib.EntityType;
                    definition.KeyIdentifier = attrib.KeyName;
                    definition.Name = attrib.DisplayName;
                    definition.Category = attrib.Category;
                    definition.Notes = attrib.Description;

                    ClientContext.ClientSession.DataServices.SaveEntity(definition);
                }

                cBox.Properties.Items.Add(definition.KeyIdentifier);
                cBox.EditValue = definition.KeyIdentifier;
            };

            var properties = TypeDescriptor.GetProperties(item.EntityType);
            editor.Items.Clear();
            foreach (var customFieldDescriptor in properties.OfType<CustomFieldPropertyDescriptor>())
            {
                // Only a field whose name equals the attribute's key and whose type matches is
                // listed; for example, a key present with a different field type leaves the list
                // empty.
                if (customFieldDescriptor.CachedCustomFieldDefinition.FieldType == item.FieldType &&
                    customFieldDescriptor.Name == item.KeyName)
                    editor.Items.Add(customFieldDescriptor.Name);
            }

            return editor;
        }

        private RepositoryItemButtonEdit CreateFilterExpressionButtonEditor(
            FilterExpressionEditAttribute item)
        {
            // The collection initializer adds a delete button beside the default button instead of
            // replacing it.
            var extendedButton = new RepositoryItemButtonEdit
            {
                Buttons = { new EditorButton(ButtonPredefines.Delete) }
            };
            extendedButton.ButtonPressed += (sender, args) =>
            {
                FilterExpression_ButtonPressed(sender, args, item);
            };
            return extendedButton;
        }

        private void FilterExpression_ButtonPressed(object sender, ButtonPressedEventArgs args, FilterExpressionEditAttribute item)
        {
            var _editor = (ButtonEdit)sender;

            // Delete clears the value; any other button opens the filter dialog.
            if (args.Button.Kind == ButtonPredefines.Delete)
            {
                _editor.EditValue = null;
                return;
            }

            // A fresh aggregate is passed to the dialog. It takes the operator and sub-expressions
            // of an existing aggregate value, so other expression kinds start empty.
            var fExp = new AggregateExpression();

            if (_editor.EditValue is AggregateExpression existingParent)
            {
                fExp.OperatorType = existingParent.OperatorType;
                fExp.SubExpressions = existingParent.SubExpressions;
            }

            using (var filterUI = FilterEditorControl.CreateEditorDialog(fExp, item.FilterType))
            {
                if (filterUI.ShowDialog() == DialogResult.OK)
                {
                    // The dialog returns its result in Tag. An expression without a value is
                    // stored as null, and cancelling leaves the current value unchanged.
                    fExp = filterUI.Tag as AggregateExpression;

                    if (fExp == null || !fExp.HasValue())
                        _editor.EditValue = null;
                    else
                        _editor.EditValue = filterUI.Tag;
                }
            }

            if (control != null)
            {
                control.CloseEditor();
            }
        }

        #region SubType Picker Editor Events

        /// <summary>
        /// Attached only when a grid exists, since it reads the focused row's descriptor and closes
        /// the grid editor.
        /// </summary>
        private void RepositoryItem_EntityCollectionPropertyEditorButtonPressed(object sender, ButtonPressedEventArgs args)
        {
            var editBox = (EntityCollectionEdit)sender;
            var pDesc = control.GetPropertyDescriptor(control.FocusedRow);

            if (args.Button.Kind == ButtonPredefines.Delete)
            {
                // Delete replaces the collection with a new empty instance of the property type,
                // created with its parameterless constructor, rather than null.
                editBox.EditValue = Activator.CreateInstance(pDesc.PropertyType);
            }
            else if (args.Button.Kind == ButtonPredefines.Ellipsis)
            {
                // The collection editor's result is assigned only when it reports success; the
                // grid editor is closed in every case.
                if (DbObjectCollectionEditor.TryEditCollection(pDesc, out object entity,
                    ItemEditorForm.FindOwnerDataSource(control), editBox.EditValue))
                    editBox.EditValue = entity;
            }
            control.CloseEditor();
        }

        private void RepositoryItem_CollectionPropertyEditorButtonPressed(object sender, ButtonPressedEventArgs args)
        {
            if (args.Button.Kind != ButtonPredefines.Ellipsis)
                return;

            var editBox = sender as BaseEdit;
            var collection = editBox?.EditValue as IList;

            if (collection == null)
                return;

            // The list instance is passed to the form and not reassigned here, so the cell shows
            // changes the form makes to that same list.
            CollectionEditorForm.EditCollection(control?.GetPropertyDescriptor(control?.FocusedRow), collection);

            control?.CloseEditor();
        }

        #endregion SubType Picker Editor Events

        private static RepositoryItemDateEdit CreateDateTimeEditor(bool editTime, bool nullable)
        {
            var repositoryItem = new RepositoryItemDateEdit();
            if (editTime)
            {
                ConfigureEditTime(repositoryItem);
            }

            // A non-nullable DateTime uses DateTime.MinValue as the value the editor treats as
            // empty; a nullable one uses null.
            repositoryItem.NullDate = nullable ? null : (object)DateTime.MinValue;
            return repositoryItem;
        }

        private static RepositoryItemIRDateTimeOffsetEdit CreateDateTimeOffsetEditor(bool editTime, bool nullable)
        {
            var repositoryItem = new RepositoryItemIRDateTimeOffsetEdit();
            if (editTime)
            {
                ConfigureEditTime(repositoryItem);
            }

            // Same rule for offsets: DateTimeOffset.MinValue stands for empty on non-nullable
            // properties.
            repositoryItem.NullDate = nullable ? null : (object)DateTimeOffset.MinValue;
            return repositoryItem;
        }

        /// <summary>
        /// Shared by both date editors: it turns on time editing with the general "G" date-and-time
        /// mask as the display format, and adds a translated "Now" button.
        /// </summary>
        private static void ConfigureEditTime(RepositoryItemDateEdit repositoryItem)
        {
            repositoryItem.VistaEditTime = DefaultBoolean.True;
            repositoryItem.Mask.MaskType = MaskType.DateTime;
            repositoryItem.Mask.UseMaskAsDisplayFormat = true;
            repositoryItem.Mask.EditMask = "G";
            repositoryItem.Buttons.Add(new EditorButton { Kind = ButtonPredefines.Glyph, Caption = TS.Translate("Now"), Width = -1 });
            repositoryItem.ButtonClick += (sender, args) =>
            {
                // The Now button writes DateTime.Now even on the DateTimeOffset editor.
                if (args.Button.Kind == ButtonPredefines.Glyph)
                    ((BaseEdit)sender).EditValue = DateTime.Now;
            };
            // Button enabling follows ReadOnly each time the properties change, so a read-only
            // flag set after creation, for example by ApplyAttributeSettings, disables the buttons
            // when this event fires.
            repositoryItem.PropertiesChanged += (sender, args) =>
            {
                var buttonEdit = (RepositoryItemButtonEdit)sender;
                foreach (EditorButton button in buttonEdit.Buttons)
                    button.Enabled = !buttonEdit.ReadOnly;
            };
        }
    }
}
