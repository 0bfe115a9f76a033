/*
 * An iterator that Stand can run as a coroutine: it waits seconds, then rechecks the stand's state
 * against the storehouse once, starts the next subassembly where work can resume, and saves the
 * stand. MoveNext steps through state 0 (yield the wait), then 1 (do the work and end).
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class Stand : MonoBehaviour {
    private sealed partial class _ContinuePostponedWork_c__Iterator45 : IEnumerator, IDisposable, IEnumerator<object> {
        /// <summary>
        /// state is set to -1 before each step, so a repeated call returns false instead of running
        /// a step again.
        /// </summary>
        public bool MoveNext() {
            int num = state;
            state = -1;
            switch (num) {
                case 0:
                    current = new WaitForSeconds(seconds);
                    // After Dispose during the first step, state stays -1 and the next call ends
                    // without doing the work.
                    if (!disposing) {
                        state = 1;
                    }
                    return true;
                case 1:
                    // && binds tighter than ||, so this runs for an empty stand in Production or
                    // for a broken stand still below durabilityMax.
                    if (stand.subassembly == null && stand.state == StandState.Production || stand.data.state == StandState.Broken && stand.unitsProduced < stand.durabilityMax) {
                        stand.data.state = !Singleton<Storehouse>.Instance.IsThereEnoughMaterials(stand.number) ? StandState.NoMaterials : StandState.Ready;
                        stand.NextSubassembly();
                        stand.appearance.VisualizeState(true);
                    }
                    if (stand.subassembly == null) {
                        stand.appearance.HideProgressbar();
                        stand.TryToFinishWorkOfWorker();
                    }
                    // A built, empty stand waiting for materials becomes Ready once the storehouse
                    // can supply them.
                    if (stand.WasBuilt() && stand.subassembly == null && stand.state == StandState.NoMaterials && Singleton<Storehouse>.Instance.IsThereEnoughMaterials(stand.number)) {
                        stand.data.state = StandState.Ready;
                        stand.NextSubassembly();
                        stand.appearance.VisualizeState(true);
                    }
                    // Saves in every case, so whatever changed above persists.
                    Singleton<Player>.Instance.SaveStand(stand.number, stand.data);
                    state = -1;
                    break;
            }
            return false;
        }

        [System.Diagnostics.DebuggerHidden]
        public void Dispose() {
            disposing = true;
            state = -1;
        }

        [System.Diagnostics.DebuggerHidden]
        public void Reset() {
            throw new NotSupportedException();
        }

        object IEnumerator<object>.Current {
            [System.Diagnostics.DebuggerHidden]
            get {
                return current;
            }
        }

        object IEnumerator.Current {
            [System.Diagnostics.DebuggerHidden]
            get {
                return current;
            }
        }
    }

    private sealed partial class _ContinuePostponedWork_c__Iterator45 : IEnumerator, IDisposable, IEnumerator<object> {
        internal float seconds;

        internal Stand stand;

        internal object current;

        internal bool disposing;

        /// <summary>
        /// 0 before the wait, 1 after it, -1 when finished.
        /// </summary>
        internal int state;
    }
}
