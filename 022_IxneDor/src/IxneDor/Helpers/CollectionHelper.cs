namespace IxneDor.Helpers
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Keeps a list of models in line with a list of data.
    /// </summary>
    public static class CollectionHelper
    {
        /// <summary>
        /// Fills or refreshes <paramref name="model"/> from <paramref name="source"/>; a null model
        /// is to be created.
        /// </summary>
        public delegate void SyncItem<in TSource, TModel>(TSource source, ref TModel model);

        /// <summary>
        /// Pairs the data with the models by position: the n-th entry gets the n-th model (or null
        /// when there is none yet) and the model the action leaves is stored at that position.
        /// Models beyond the data are removed. Existing models are reused, so their state survives.
        /// </summary>
        public static void Sync<TSource, TModel>(IList<TModel> models, IEnumerable<TSource> source, SyncItem<TSource, TModel> sync)
            where TModel : class
        {
            var data = source?.ToArray() ?? new TSource[0];
            for (var i = 0; i < data.Length; i++)
            {
                var existing = i < models.Count ? models[i] : null;
                var model = existing;
                sync(data[i], ref model);

                if (i >= models.Count)
                    models.Add(model);
                else if (!ReferenceEquals(existing, model))
                    models[i] = model;
            }

            while (models.Count > data.Length)
                models.RemoveAt(models.Count - 1);
        }
    }
}
