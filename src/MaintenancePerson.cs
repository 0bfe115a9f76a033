/*
 * Drives one maintenance worker who walks between an office and numbered stands and repairs stands
 * until they stop needing maintenance. Move sets a destination, SelectPath copies waypoint
 * positions from a matching path container, and Walk tweens to each point in turn, calling itself
 * on each tween's completion. At the end of a path the worker loops the office path, starts a
 * repair coroutine, or asks ProductionController for another stand. Show must run before any
 * movement, since it creates the Animator that Walk and Move use.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System.Linq;

public class MaintenancePerson : Singleton<MaintenancePerson>
{
    public List<GameObject> pathContainers;
    public List<GameObject> officePath;

    public float walkSpeed = 0.75f;
    public float repairFrequency = 2;

    private Animator _animator;
    private bool _visible;
    private bool _isWalking;
    private bool _returningToOffice;
    private bool _repairing;
    /// <summary>
    /// Index of the next waypoint in _selectedPath, which Walk advances and ClearSelectedPath
    /// resets to 0.
    /// </summary>
    private int selectedPathPosition;
    /// <summary>
    /// Together with the horizontal direction, this forms animator bool names such as "walk back
    /// left".
    /// </summary>
    private string _verticalWalkingDirection;
    private string _horizontalWalkingDirection;

    private const string WALKING_ANIMATION_PARAMETER = "walk";
    private const string REPAIR_ANIMATION_PARAMETER = "work";
    private const string OFFICE_PATH = "Office";

    /// <summary>
    /// Each of these holds either "Office" or "Stand N". A path container is chosen when its name
    /// contains both values.
    /// </summary>
    private string _currentPathStart;
    private string _currentPathEnd;
    private List<Vector3> _selectedPath;

    public void TryToStartWorkOfMaintenancePerson()
    {
        Stand standToRepair = ProductionController.Instance.GetStandWhichRequiresRepair();
        if (standToRepair != null)
        {
            _returningToOffice = false;
            MoveToStand(standToRepair.number);
        }
        else
        {
            WalkInOffice();
        }
    }

    public void TryToMoveToStand(Stand standToGo)
    {
        if (_visible && !_isWalking && !_repairing)
        {
            _returningToOffice = false;
            MoveToStand(standToGo.number);
        }
    }

    public void TryToReplaceWorker()
    {
        if (!HumanResources.Instance.MaintenancePersonIsHired())
        {
            NoWorker();
        }
        else if (!_visible)
        {
            AssignWorker();
        }
    }
    public void MoveToStand(int standNumber)
    {
        Move("Stand " + standNumber.ToString());
    }

    public void Return()
    {
        if (!_isWalking)
            Move(OFFICE_PATH);
    }

    public void WalkInOffice()
    {
        ClearSelectedPath();
        foreach (GameObject pathPoint in officePath)
        {
            _selectedPath.Add(pathPoint.transform.position);
        }
        _returningToOffice = true;
        Walk();
    }

    private void SelectPath()
    {
        ClearSelectedPath();

        foreach (GameObject pathContainer in pathContainers)
        {
            if (pathContainer.name.Contains(_currentPathStart.ToString()) && pathContainer.name.Contains(_currentPathEnd.ToString()))
            {
                foreach (Transform point in pathContainer.transform)
                {
                    _selectedPath.Add(point.transform.position);
                }
                // The points are reversed when heading to the office, or when going from a lower
                // to a higher stand. For example, Stand 2 to Stand 5 is reversed, while Office to
                // Stand 5 is not. Checking for an office start first keeps "Office" from reaching
                // GetStandNumber, which needs a second word.
                bool shouldReversePath = _currentPathEnd == OFFICE_PATH || (!_currentPathStart.Equals(OFFICE_PATH) && GoesToStandWithHigherNumber());
                if (shouldReversePath)
                    _selectedPath.Reverse();
                break;
            }
        }
    }

    private void Move(string newPath)
    {
        _currentPathEnd = newPath;
        _isWalking = true;
        _animator.SetBool(REPAIR_ANIMATION_PARAMETER, false);

        SelectPath();
        Walk();
    }
    
    public void Walk()
    {
        if (!_visible)
            return;
        // Clears the previous direction's walking bool, so only one walking state stays true.
        _animator.SetBool(WALKING_ANIMATION_PARAMETER + " " + _verticalWalkingDirection + " " + _horizontalWalkingDirection, false);

        if (selectedPathPosition < _selectedPath.Count)
        {
            // The tween is speed-based, so this value is a rate rather than a duration. OnComplete
            // re-enters Walk to take the next waypoint.
            transform.DOMove(_selectedPath[selectedPathPosition], walkSpeed * OfflineIncomeManager.timeScale).SetSpeedBased(true).SetEase(Ease.Linear).OnComplete(Walk);

            // A target higher on y gives "back", and a target to the left on x gives "left". The
            // direction is read before the tween has moved the worker.
            _verticalWalkingDirection = gameObject.transform.position.y < _selectedPath[selectedPathPosition].y ? "back" : "front";
            _horizontalWalkingDirection = gameObject.transform.position.x > _selectedPath[selectedPathPosition].x ? "left" : "right";
            _animator.SetBool(WALKING_ANIMATION_PARAMETER + " " + _verticalWalkingDirection + " " + _horizontalWalkingDirection, true);

            selectedPathPosition++;
        }
        else
        {
            _isWalking = false;

            // The office path repeats from its first point until a Move or WalkInOffice call
            // clears it.
            if (_returningToOffice)
            {
                selectedPathPosition = 0;
                Walk();
            }
            else
            {
                // The arrival point becomes the start that SelectPath matches against on the next
                // trip.
                _currentPathStart = _currentPathEnd;
                if (_currentPathEnd != OFFICE_PATH)
                {
                    StartRepair();
                }
                else
                {
                    CheckWhetherOtherStandShouldBeRepaired();
                }
            }
        }
    }

    private void CheckWhetherOtherStandShouldBeRepaired()
    {
        Stand standToRepair = ProductionController.Instance.GetStandWhichRequiresRepair();
        if (standToRepair == null)
        {
            // When nothing needs repair, a worker already at the office keeps pacing there, and a
            // worker at a stand heads back.
            if (_currentPathStart == OFFICE_PATH)
                WalkInOffice();
            else
                Return();
        }
        else
        {
            MoveToStand(standToRepair.number);
        }
    }

    private void StartRepair()
    {
        _animator.SetBool(REPAIR_ANIMATION_PARAMETER, true);
        int standNumber = GetStandNumber(_currentPathEnd);
        Stand stand = ProductionController.Instance.GetStand(standNumber);

        StartCoroutine(RepairStand(stand));
    }

    IEnumerator RepairStand(Stand stand)
    {
        _repairing = true;
        // One repair happens every repairFrequency / timeScale seconds. For example, 2 / 2 gives
        // one second. If the worker is hidden mid-loop, RepairCompleted is skipped and _repairing
        // stays true until Show resets it.
        while (_visible && stand.StandWillSoonRequireMaintenance())
        {
            yield return new WaitForSeconds(repairFrequency / OfflineIncomeManager.timeScale);
            stand.Repair();
        }

        if (_visible)
        {
            RepairCompleted();
        }
    }

    private void RepairCompleted()
    {
        _repairing = false;
        CheckWhetherOtherStandShouldBeRepaired();
    }

    private bool GoesToStandWithHigherNumber()
    {
        int startStand = GetStandNumber(_currentPathStart);
        int destinationStand = GetStandNumber(_currentPathEnd);
        if (startStand < destinationStand)
        {
            return true;
        }
        return false;
    }

    private int GetStandNumber(string standName)
    {
        // "Stand 7" splits into "Stand" and "7", which gives 7.
        return System.Convert.ToInt32(standName.Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries)[1]);
    }

    private void Start()
    {
        _currentPathStart = OFFICE_PATH;
    }

    public void AssignWorker()
    {
        Show();
        TryToStartWorkOfMaintenancePerson();
    }

    public void NoWorker()
    {
        if (_visible)
            Hide();
        // Hide only destroys the animation child, so the flags are reset here.
        _visible = false;
        _isWalking = false;
    }

    private void Show()
    {
        if (!_visible)
        {
            _visible = true;
            _repairing = false;
            _currentPathStart = OFFICE_PATH;
            // The animation prefab is created as a child, and its Animator is what Hide later
            // destroys.
            GameObject maintenancePerson = (GameObject)Instantiate(Resources.Load("Animations/Maintenance person animation"), transform);
            // The worker appears at the last office waypoint.
            gameObject.transform.position = officePath.Last().transform.position;

            _animator = maintenancePerson.GetComponent<Animator>();
        }
    }

    private void Hide()
    {
        Destroy(_animator.gameObject);
    }

    private void ClearSelectedPath()
    {
        if (_selectedPath == null)
            _selectedPath = new List<Vector3>();
        else
            _selectedPath.Clear();

        selectedPathPosition = 0;
        // Killing the running tween stops its OnComplete from calling Walk against the newly built
        // path.
        gameObject.transform.DOKill();
    }
}
