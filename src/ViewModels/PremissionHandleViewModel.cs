/*
 * Loads group member names for the first server in the given settings as soon as it is
 * constructed, so creating it contacts the server.
 */
using System;
using System.Collections.ObjectModel;
using UITFS.Models;

namespace UITFS.ViewModels
{
    public class PremissionHandleViewModel
    {
        private ParametersModelA Pma { get; set; }
        private TfsRestApi TfsApi { get; set; }

        public ObservableCollection<string> GroupsList{ get; set; }

        [Obsolete]
        public PremissionHandleViewModel(ParametersModelA pma)
        {
            TfsApi = new TfsRestApi();
            Pma = pma;
            GroupsList = TfsApi.GetAllCollectionGroups(Pma.FirstServerUrl, Pma.CollectionNameSelected);
        }
    }
}
