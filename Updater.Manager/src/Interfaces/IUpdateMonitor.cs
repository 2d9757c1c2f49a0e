/*
 * Runs an update ID over a PlayerList with an IPresenter and completion stage, returning a
 * PlayerList; also refreshes one player's log.
 */
using Updater.Manager.Classes;
using Updater.Manager.Enums;

namespace Updater.Manager.Interfaces
{
    public interface IUpdateMonitor
    {
        void Initialize();
        
        PlayerList Run(PlayerList playerList, string updateId, IPresenter presenter, UpdateCompleteStage completeStage);
       
        void UpdateLogFileForOnePlayer(IPresenter presenter, Player player);
    }
}
