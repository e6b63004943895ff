/*
 * A static entry point that hands out the shared BBS and meeting manager singletons; Init only
 * initializes the BBS manager, through the same property callers use.
 */
using AlvaLix.Services.Tools;
using AlvaLix.Services.Tools.BBS;
using AlvaLix.Services.Tools.Video;

namespace AlvaLix.Services.Communication {
    public static class ContactToolsFacade {
        public static void Init() {
            BBSManager.Init();
        }

        public static IBBSManager BBSManager {
            get {
                return BBSManagerImpl.Instance;
            }
        }

        public static IMeetingManager MeetingManager {
            get {
                return Tools.Video.MeetingManagerImpl.Instance;
            }
        }
    }
}
