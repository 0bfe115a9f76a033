using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class Stand : MonoBehaviour {
    private sealed partial class _ContinuePostponedWork_c__Iterator45 : IEnumerator, IDisposable, IEnumerator<object> {
        public bool MoveNext() {
            int num = AAB;
            AAB = -1;
            switch (num) {
                case 0:
                    AB = new WaitForSeconds(A);
                    if (!BB) {
                        AAB = 1;
                    }
                    return true;
                case 1:
                    if (B.subassembly == null && B.state == StandState.Production || B.data.state == StandState.Broken && B.unitsProduced < B.durabilityMax) {
                        B.data.state = !Singleton<Storehouse>.Instance.IsThereEnoughMaterials(B.number) ? StandState.NoMaterials : StandState.Ready;
                        B.NextSubassembly();
                        B.appearance.VisualizeState(true);
                    }
                    if (B.subassembly == null) {
                        B.appearance.HideProgressbar();
                        B.TryToFinishWorkOfWorker();
                    }
                    if (B.WasBuilt() && B.subassembly == null && B.state == StandState.NoMaterials && Singleton<Storehouse>.Instance.IsThereEnoughMaterials(B.number)) {
                        B.data.state = StandState.Ready;
                        B.NextSubassembly();
                        B.appearance.VisualizeState(true);
                    }
                    Singleton<Player>.Instance.SaveStand(B.number, B.data);
                    AAB = -1;
                    break;
            }
            return false;
        }

        [System.Diagnostics.DebuggerHidden]
        public void Dispose() {
            BB = true;
            AAB = -1;
        }

        [System.Diagnostics.DebuggerHidden]
        public void Reset() {
            throw new NotSupportedException();
        }

        object IEnumerator<object>.Current {
            [System.Diagnostics.DebuggerHidden]
            get {
                return AB;
            }
        }

        object IEnumerator.Current {
            [System.Diagnostics.DebuggerHidden]
            get {
                return AB;
            }
        }
    }

    private sealed partial class _ContinuePostponedWork_c__Iterator45 : IEnumerator, IDisposable, IEnumerator<object> {
        internal float A;

        internal Stand B;

        internal object AB;

        internal bool BB;

        internal int AAB;
    }
}
