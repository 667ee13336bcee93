/*
 * Produces DevExpress editors and repository items for a property descriptor or a bare type.
 * Lookup first asks a shared repository item factory; for a generic list it uses the list's
 * element type. If that yields nothing, it creates the editor control suggested for the value type
 * and takes that control's Properties. Every item returned is forced to be enabled and writable,
 * and check-box glyphs are centred.
 */
using System;
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraDataLayout;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using IXLAVO.Util;
namespace App.Schematics {
    public class EditorFactory {
        /// <summary>
        /// Shared by all callers because the members are static.
        /// </summary>
        private static RepositoryItemFactory repositoryItemFactory = new RepositoryItemFactory( null );
        private static ControlsManager controlsManager = new ControlsManager();

        public static BaseEdit CreateEditor( PropertyDescriptor property ) {
            var item = GetRepositoryItem( property );
            var editor = item.CreateEditor();
            // Copies the repository item's settings onto the new editor's own properties.
            editor.Properties.Assign( item );
            return editor;
        }

        public static RepositoryItem GetRepositoryItem( PropertyDescriptor property ) {
            RepositoryItem item;
            // For example, a List<int> property gets the repository item for int instead of one
            // for the list type.
            if ( Misc.IsGenericList( property.PropertyType ) ) {
                item = repositoryItemFactory.GetRepositoryItemForType( property.PropertyType.GetGenericArguments()[ 0 ] );
            }
            else {
                item = repositoryItemFactory.CreateRepositoryItem( property );
            }

            if ( item == null ) {
                var valueType = Misc.IsGenericList( property.PropertyType )
                    ? property.PropertyType.GetGenericArguments()[ 0 ]
                    : property.PropertyType;
                item = ( Activator.CreateInstance( GetEditorType( valueType ) ) as BaseEdit )
                    ?.Properties;
            }

            // These are set after either lookup path, so even a factory-supplied item is returned
            // editable.
            item.Enabled = true;
            item.ReadOnly = false;
            if ( item is BaseRepositoryItemCheckEdit checkEdit ) {
                checkEdit.GlyphAlignment = HorzAlignment.Center;
            }

            return item;
        }

        public static BaseEdit CreateEditor( Type type ) {
            var item = GetRepositoryItem( type );
            var editor = item.CreateEditor();
            editor.Properties.Assign( item );
            return editor;
        }

        public static RepositoryItem GetRepositoryItem( Type type ) {
            var item = repositoryItemFactory.GetRepositoryItemForType( type )
                    ?? ( Activator.CreateInstance( GetEditorType( type ) )
                        as BaseEdit )?.Properties;

            item.Enabled = true;
            item.ReadOnly = false;
            if ( item is BaseRepositoryItemCheckEdit checkEdit ) {
                checkEdit.GlyphAlignment = HorzAlignment.Center;
            }

            return item;
        }

        private static Type GetEditorType( Type valueType ) {
            // Strings always get a TextEdit; any other type gets the control that the controls
            // manager suggests.
            if ( typeof( string ).Equals( valueType ) ) {
                return typeof( TextEdit );
            }

            return controlsManager.GetSuggestedControl( valueType );
        }

        public EditorFactory() { }
    }
}
