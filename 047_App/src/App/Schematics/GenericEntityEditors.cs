namespace App.Schematics
{
    // Editors the entity registry names for records that have no dedicated editing screen in
    // this client: each edits its record through the generic property editor.
    public class EditSitePropertiesControl : EditGenericIntegritiObject { }

    public class EditHoliday : EditGenericIntegritiObject { }

    public class EditChallengeWidget : EditGenericIntegritiObject { }

    public class ImportCsvEditor : EditGenericIntegritiObject { }

    public class EditSchematicElementPresenter : EditGenericIntegritiObject { }

    public class EditSchematicMultiItemElementPresenter : EditGenericIntegritiObject { }

    public class EditLiftView : EditGenericIntegritiObject { }
}
