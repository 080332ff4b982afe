/*
 * Abstract base for a Fluxor-connected Blazor component behind a Blazorise data grid of TItem
 * rows; subclasses supply saving, deleting, and rebuilding an item from edited grid values.
 */
using Blazorise.DataGrid;
using Fluxor.Blazor.Web.Components;
using System.Collections.Generic;




namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.Components.Tables
{
    public abstract class DataGridTable<TItem>
        : FluxorComponent
        where TItem : new()
    {


        /// <summary>
        /// Gets the grid's saved-row command, which carries the item and its edited values keyed by
        /// string.
        /// </summary>
        protected abstract void Save(SavedRowItem<
                                                    TItem,
                                                    Dictionary<string, object>                                                    
                                                    >
            command);

        protected abstract void Delete(TItem item);


        /// <summary>
        /// Takes a command's item and its value dictionary.
        /// </summary>
        protected abstract TItem GetItemFromCommand(TItem commandItem, Dictionary<string, object> commandValues);


    }
}
