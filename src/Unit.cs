/*
 * Controls one car on the board: choosing it by click, driving it between numbered platforms and
 * handling what happens on arrival. A click or move sets a target platform (and maybe a waypoint
 * path), and Drive turns that into a target position and speed. Update then runs Move until
 * arrival, which snaps the car into place, closes whatever gate, barrier, corner, cone or garage
 * was opened, and hands off to the next leg, the push queue or SpecialPlane. Once the car is at
 * rest, Rotate turns it to match the platform and calls MoveUnit, which frees the old platform,
 * occupies the new one and checks for a corner win. Shared state lives in GlobalData, and
 * GlobalData.zona is a queue of pushed cars that only lets its head move.
 */
using System.Collections.Generic;
using UnityEngine;

public class Unit : MonoBehaviour {
    /// <summary>
    ///     <para>Path point.</para>
    /// </summary>
    public GameObject path;
    public int id;
    /// <summary>
    /// Set when this car opened a gate; the next arrival closes it.
    /// </summary>
    public bool gateOpen;
    /// <summary>
    /// Platform numbers whose barriers were opened for a jump; each arrival closes the first one
    /// and removes it.
    /// </summary>
    public List<int> barrierOpen;
    /// <summary>
    /// True while a jump move is in progress, so SpecialPlane does not start a second jump on
    /// landing.
    /// </summary>
    private bool _jump;
    private float _deceleration;
    private float _curSpeed;
    private float _rotSpeed = 20f;
    private float _moveSpeed;
    private float _targetBuffer = 1f;
    /// <summary>
    /// Vector3.one is used as the marker for no target: Update moves only while the target differs
    /// from it, and arrival sets it back to it.
    /// </summary>
    private Vector3 _targetPos = Vector3.one;
    private bool _rotateFinish;
    private bool _garageOpen;
    private MySounds sound;
    public Transform _btnUnitImg { get; set; }

    /// <summary>
    ///     <para>Current platform on which the unit.</para>
    /// </summary>
    public GameObject _onPlane { get; set; }

    /// <summary>
    ///     <para>Unit side.</para>
    /// </summary>
    public char _side { get; set; }

    /// <summary>
    ///     <para>Unit status.</para>
    /// </summary>
    public string _status { get; set; }

    /// <summary>
    ///     <para>Unit number.</para>
    /// </summary>
    public int _number { get; set; }

    /// <summary>
    ///     <para>Applies nick of player that is owner of this unit.</para>
    /// </summary>
    public string _nick { get; set; }

    /// <summary>
    ///     <para>Unit state, true once it has come round to its own side's last planes (43 on) and heads for home.</para>
    /// </summary>
    public bool _homeward { get; set; }

    /// <summary>
    ///     <para>The platform the unit can move to with the current die; null when it has none.</para>
    /// </summary>
    public GameObject _enablePlane { get; set; }

    private void Awake() {
        // The listener is added in Awake and removed in OnDestroy, so a destroyed car gets no
        // further indicator broadcasts.
        Messenger.AddListener("UNIT_INDICATOR", StartTexture);
    }

    private void OnDestroy() {
        Messenger.RemoveListener("UNIT_INDICATOR", StartTexture);
    }

    private void Start() {
        // The side is the single character after the first underscore in the object name.
        _side = char.Parse(name.Split('_')[1]);
        try {
            _nick = GlobalData.playersSide[_side];
        }
        catch (System.Exception) {
            // A side with no player in the seating map throws on lookup, and the car is removed.
            // Destroy takes effect later in the frame, so the rest of Start still runs.
            Destroy(gameObject);
        }
        _homeward = false;
        _status = "wait";
        _enablePlane = null;
        // Each car takes the current global counter and then lowers it, so cars started one after
        // another get ids that count down.
        id = GlobalData.idUnit;
        GlobalData.idUnit--;
        barrierOpen = new List<int>();
        sound = FindObjectOfType<MySounds>();
    }

    private void StartTexture() {
        // The player's own cars bind to the button whose name ends with this car's tag; other
        // players' cars are handed to the menu panel for their side.
        if (_nick == GlobalData.nick) {
            GameObject.Find("btnUnitImg_" + tag).GetComponent<UnitImage>().SetPlayerUnitIndicator(gameObject);
        }
        else {
            MenuPanels[] panels = FindObjectsOfType<MenuPanels>();
            foreach (MenuPanels obj in panels) {
                if (obj.side == _side) {
                    obj.SetUnitImageIndicator(gameObject);
                }
            }
        }
    }

    public void OnMouseDown() {
        // In network play a click does nothing while no turn timer is running.
        if (!GlobalData.modeGameAI && FindObjectOfType<TimerManager>().timer == null) {
            return;
        }

        // This branch covers the player's own cars that are out on the board (not waiting or home)
        // once the die has been thrown. A click only counts on the mover's side and on a car not
        // already chosen.
        if (_nick == GlobalData.nick && _status != "wait" && _status != "home" && GlobalData.cubes[1] != 0) {
            if (_side == GlobalData.whoseMoveSide && GlobalData.unitChoised != gameObject) {
                // A car with no reachable platform is still marked as chosen, so the wrong-unit
                // message names it, and then the click ends.
                if (_enablePlane == null) {
                    GlobalData.unitChoised = gameObject;
                    Messenger.Broadcast("WRONG_UNIT");
                    return;
                }
                sound.Play("unit", _side);
                _onPlane.GetComponent<Plane>().Click();

                if (GlobalData.modeGameAI) {
                    GlobalData.unitChoised = gameObject;
                    Messenger.Broadcast("UNIT_SELECTED");
                }
                else {
                    // In network play the choice is sent by car id instead of being applied here.
                    Actions.SendNetMessage("choise", id.ToString());
                }
            }
        }
        else if (_onPlane != null && _onPlane.GetComponent<Plane>()._status == "attack" && GlobalData.unitChoised != null
                                                               && GlobalData.whoseMoveName == GlobalData.nick &&
                                                               _onPlane.GetHashCode() == GlobalData.unitChoised.GetComponent<Unit>()._enablePlane
                                                                   .GetHashCode()) {
            // This branch covers clicking an opponent's car standing on the attack platform that
            // the chosen car can reach. The click flag makes only the first such click act.
            if (GlobalData.click) return;
            GlobalData.click = true;
            GlobalData.unitChoised.GetComponent<Unit>()._enablePlane.GetComponent<Plane>().Click();
            if (GlobalData.modeGameAI) {
                Actions.AttackEffect(false);
            }
            else {
                Actions.DoAction();
                Actions.PauseTimer();
                Actions.SendNetMessage("move");
            }
        }
    }


    /// <summary>
    ///     <para>Moves the unit to the new position.</para>
    /// </summary>
    public void NewUnitPosition() {
        // Only x and z are copied, so the car keeps its own height. When a waypoint is set, the
        // car is placed on it in place of the target platform.
        if (path == null) {
            transform.position = new Vector3(_enablePlane.transform.position.x, transform.position.y,
                _enablePlane.transform.position.z);
        }
        else {
            transform.position = new Vector3(path.transform.position.x, transform.position.y,
                path.transform.position.z);
        }
    }

    /// <summary>
    ///     <para>Start moving unit.</para>
    /// </summary>
    public void MoveUnit() {
        // The old platform is freed before the new one is taken, then corners are checked, then
        // the shared after-move step runs.
        OldPlane();
        NewPlane();
        DetectCorner();
        Actions.AfterMove();
    }

    /// <summary>
    ///     <para>Determines which the platform to view Zona.</para>
    /// </summary>
    public void ZonaMove() {
        GameObject oldPlane = null;
        GameObject planeForCheck = null;
        // Platforms 5, 17, 29 and 41 check two platforms and 6, 18, 30 and 42 check one, so the
        // check never goes beyond the x6 platforms. Everywhere else it checks three.
        int countRadiusPlanes = 3; //default size zone around near block 
        int unitsToPush = 0;

        if (_enablePlane.GetComponent<Plane>()._number == 5 || _enablePlane.GetComponent<Plane>()._number == 17 ||
            _enablePlane.GetComponent<Plane>()._number == 29 || _enablePlane.GetComponent<Plane>()._number == 41) {
                countRadiusPlanes = 2;
        }
        else if (_enablePlane.GetComponent<Plane>()._number == 6 || _enablePlane.GetComponent<Plane>()._number == 18 ||
                 _enablePlane.GetComponent<Plane>()._number == 30 || _enablePlane.GetComponent<Plane>()._number == 42) {
            countRadiusPlanes = 1;
        }

        for (int i = 0; i < countRadiusPlanes; i++) {
            // The zone platforms are looked up by name as z_ plus number, so each number checked
            // must have a z_ object.
            planeForCheck = GameObject.Find("z_" + (_enablePlane.GetComponent<Plane>()._number + i));

            if (planeForCheck.GetComponent<Plane>()._unitOn == null) {
                // If the entry platform is empty nothing is pushed; otherwise the count stops at
                // the first empty one. For example, from 4 with z_4 and z_5 taken and z_6 empty,
                // two cars are pushed.
                if (i == 0) return;
                break;
            }
            unitsToPush += 1;
            // The kick sound plays once for each occupied platform, and only near the end of the
            // zone, where the radius is 1 or 2.
            if (countRadiusPlanes == 1 || countRadiusPlanes == 2)
                sound.Play("kick",' ');
        }
        // Pushes from the farthest unit back to the nearest so each one moves into a plane already
        // cleared. For example, unitsToPush 2 on plane 4 moves z_5 to z_6 first, then z_4 to z_5.
        for (; unitsToPush - 1 >= 0; unitsToPush--) {
            planeForCheck = GameObject.Find("z_" + (_enablePlane.GetComponent<Plane>()._number + (unitsToPush - 1)));
            // A car already on a zone's last platform (6, 18, 30 or 42) is pushed out onto the
            // main p_ platform of the same number. Its gate opens and its status goes back to go.
            if ((planeForCheck.GetComponent<Plane>()._number == 6 || planeForCheck.GetComponent<Plane>()._number == 18 ||
                planeForCheck.GetComponent<Plane>()._number == 30 || planeForCheck.GetComponent<Plane>()._number == 42) &&
                planeForCheck.GetComponent<Plane>()._unitOn != null) {
                oldPlane = GameObject.Find("p_" + (_enablePlane.GetComponent<Plane>()._number + (unitsToPush - 1)));
                planeForCheck.GetComponent<Plane>()._unitOn.GetComponent<Unit>()._status = "go";
                planeForCheck.GetComponent<Plane>()._unitOn.GetComponent<Unit>().ChangeTexture('a');
                oldPlane.GetComponent<Plane>().PushFromZona();
                Actions.GateOpen(oldPlane.GetComponent<Plane>()._number);
                planeForCheck.GetComponent<Plane>()._unitOn.GetComponent<Unit>().gateOpen = true;
            }
            else {
                // Any other car moves one zone platform forward.
                oldPlane = GameObject.Find("z_" + (_enablePlane.GetComponent<Plane>()._number + unitsToPush));
            }

            planeForCheck.GetComponent<Plane>()._unitOn.GetComponent<Unit>()._enablePlane = oldPlane;
            // Each pushed car joins the shared queue before it drives, and Update lets only the
            // head of that queue move. The pushes therefore play out one at a time, in the order
            // added.
            GlobalData.zona.Add(planeForCheck.GetComponent<Plane>()._unitOn);
            planeForCheck.GetComponent<Plane>()._unitOn.GetComponent<Unit>().Drive();
        }
    }

    /// <summary>
    ///     <para>Determines whether the current platform is a special role.</para>
    /// </summary>
    public void SpecialPlane() {
        // The checks run in order and only the first match acts. A corner comes first, then an
        // unused forward jump, an unused backward jump, a zone entry, leaving a corner, ending a
        // jump, and finally zone exit or a further push inside the zone.
        if (_enablePlane.GetComponent<Plane>()._corner) {
            _status = "corner";
        }
        // Jump planes are 8 apart; the forward jump lands on number + 8 and the backward jump
        // on number - 8. A jump that cannot happen leaves the car to the branches below.
        else if (!_jump && _enablePlane.GetComponent<Plane>()._jumpForward
                 && GameObject.Find("p_" + (_enablePlane.GetComponent<Plane>()._number + 8)).GetComponent<Plane>().JumpDetectPlane(gameObject, -4)) {
            // Both barrier numbers are kept so Move can close them one per arrival, oldest first.
            barrierOpen.Add((_enablePlane.GetComponent<Plane>()._number - 8));
            barrierOpen.Add((_enablePlane.GetComponent<Plane>()._number));
            Actions.BarrierOpen(barrierOpen);
            _jump = true;
            UnitLookRotation(path);
            Drive();
        }
        else if (!_jump && _enablePlane.GetComponent<Plane>()._jumpBackward
                 && GameObject.Find("p_" + (_enablePlane.GetComponent<Plane>()._number - 8)).GetComponent<Plane>().JumpDetectPlane(gameObject, 4)) {
            barrierOpen.Add((_enablePlane.GetComponent<Plane>()._number + 8));
            barrierOpen.Add((_enablePlane.GetComponent<Plane>()._number));
            Actions.BarrierOpen(barrierOpen);
            // A backward jump cancels the homeward state.
            if (_homeward) {
                _homeward = false;
            }
            _jump = true;
            UnitLookRotation(path);
            Drive();
        }
        else if (_enablePlane.GetComponent<Plane>()._zona) {
            Actions.GateOpen(_enablePlane.GetComponent<Plane>()._number);
            gateOpen = true;
            // Zone entry awards the zona points, then swaps the target for the z_ twin with the
            // same number before pushing the cars already inside.
            Actions.PointsOperate(GlobalData.points["zona"], _side);
            GameObject newPlane = GameObject.Find("z_" + _enablePlane.GetComponent<Plane>()._number);
            _enablePlane = newPlane;
            _status = "zona";
            ChangeTexture('z');
            ZonaMove();
            Drive();
        }
        else if (_status == "corner") {
            // Only reached when the car was in a corner and this platform is not a corner, so the
            // corner it left is opened.
            _status = "go";
            Actions.CornerOpen(_onPlane.GetComponent<Plane>()._number);
            if (_jump) {
                _jump = false;
            }
        }
        else if (_jump) {
            _jump = false;
        }
        else if (_status == "zona" && _enablePlane.GetComponent<Plane>()._role == 'p') {
            ChangeTexture('a');
            _status = "go";
        }
        else if (_status == "zona" && gameObject.GetHashCode() == GlobalData.unitChoised.GetHashCode() &&
                 _onPlane.GetComponent<Plane>()._role == 'z') {
            ZonaMove();
        }
    }

    /// <summary>
    ///     <para>Free occupied a platform.</para>
    /// </summary>
    public void OldPlane() {
        if (_onPlane != null) {
            // Freeing a platform sets its status to disable and clears its occupant, so it can be
            // targeted again.
            _onPlane.GetComponent<Plane>()._status = "disable";
            _onPlane.GetComponent<Plane>()._unitOn = null;
        }
    }

    /// <summary>
    ///     <para>Occupation of a platform.</para>
    /// </summary>
    public void NewPlane() {
        _onPlane = _enablePlane;
        _onPlane.GetComponent<Plane>()._status = "occupy";
        _onPlane.GetComponent<Plane>()._unitOn = gameObject;

        // Home-role platforms run their home check as soon as the car takes them.
        if (_onPlane.GetComponent<Plane>()._role == 'h') {
            _onPlane.GetComponent<Plane>().DetectHome(gameObject);
        }
        // The target is cleared, so the car has no reachable platform until the next die.
        _enablePlane = null;
    }

    /// <summary>
    ///     <para>Points scored for couples in the corners. If the player gets 4 couples, he wins.</para>
    /// </summary>
    public void DetectCorner() {
        int count = 0;
        // Only the side's active cars are counted, and the win needs exactly four of them in
        // corners at once.
        foreach (GameObject unit in GlobalData.playerActiveUnits[_side]) {
            if (unit.GetComponent<Unit>()._status == "corner")
                count++;
        }

        if (count == 4) {
            Actions.PointsOperate(GlobalData.points["corner win"], _side);
            sound.Play("applause",' ');
            Actions.EndGame();
        }
    }

    /// <summary>
    ///     <para>Returning the unit on the platform.</para>
    /// </summary>
    public void AddNewUnit() {
        // Nothing changes when a new car may not be brought in.
        if (!Actions.CanYouAddNewUnit()) {
            return;
        }
        _status = "go";
        Actions.AddActiveUnit(gameObject);
        // If the entry platform holds an attacked car, the attack effect runs in place of the
        // drive.
        if (_enablePlane.GetComponent<Plane>()._status == "attack") {
            Actions.AttackEffect(true);
        }
        else {
            Drive();
        }
        tag = "go";
        ChangeTexture('a');
        Actions.PointsOperate(GlobalData.points["add"], _side);
        // Tags are renamed and waiting cars rearranged after this car leaves the garage, since
        // waiting cars are identified by tag.
        Actions.RenameUnitTag();
        Actions.ReplaceWaitUnit();
    }

    /// <summary>
    ///     <para>Verify that the step the player has attacked the opponent.</para>
    /// </summary>
    public void IfAttack() {
        if (_enablePlane.GetComponent<Plane>()._status == "attack") {
            // Kill points are given only for an opponent's car, but a car of the same side on the
            // target is still sent back to the garage.
            if (_side != _enablePlane.GetComponent<Plane>()._unitOn.GetComponent<Unit>()._side) {
                Actions.PointsOperate(GlobalData.points["kill"], _side);
            }
            _enablePlane.GetComponent<Plane>()._unitOn.GetComponent<Unit>().AttackUnit();
        }
    }

    /// <summary>
    ///     <para>Changing indicator status moves.</para>
    /// </summary>
    /// <param name="status">Indicator status.</param>
    public void ChangeTexture(char status) {
        _btnUnitImg.GetComponent<UnitImage>().ChangeTexture(_side, status);
    }

    /// <summary>
    ///     <para>Killing unit and returning in the garage.</para>
    /// </summary>
    public void AttackUnit() {
        // The car is dropped from the active list before the new tag is worked out, so the count
        // leaves it out.
        GlobalData.playerActiveUnits[_side].Remove(gameObject);
        _status = "wait";
        _onPlane.GetComponent<Plane>()._unitOn = null;
        _onPlane.GetComponent<Plane>()._status = "disable";
        // The tag is the garage slot, 4 minus active cars minus cars at home. For example, 2
        // active left and 1 home gives slot 1.
        tag = (4 - (GlobalData.playerActiveUnits[_side].Count + GlobalData.atHome[_side])).ToString();
        _onPlane = null;
        _homeward = false;
        path = null;
        // The car is first placed at its side's garage entrance, which is possible because path
        // was cleared just above. It then drives to its numbered waiting slot.
        _enablePlane = GameObject.Find("garage_" + _side);
        NewUnitPosition();
        Actions.GarageOpen(_side);
        _garageOpen = true;
        _enablePlane = GameObject.Find(_side + "_" + tag);
        Drive();
        ChangeTexture('i');
        // A car knocked off by its own side's move gets the self points, and any other gets the
        // die points.
        if (_side == GlobalData.whoseMoveSide) {
            Actions.PointsOperate(GlobalData.points["self"], _side);
        }
        else {
            Actions.PointsOperate(GlobalData.points["die"], _side);
        }
    }

    /// <summary>
    ///     <para>Move.</para>
    /// </summary>
    public void Drive() {

        // A car leaving the zone onto a p-role platform opens that platform's gate, which Move
        // closes on arrival.
        if (_status == "zona" && _enablePlane.GetComponent<Plane>()._role == 'p') {
            Actions.GateOpen(_enablePlane.GetComponent<Plane>()._number);
            gateOpen = true;
        }
        // Setting this lets Rotate run after this leg ends, unless Move clears it.
        _rotateFinish = true;
        if (path != null) {
            _targetPos = path.transform.position;
        }
        else {
            _targetPos = _enablePlane.transform.position;
        }
        Vector3 moveDirect = new Vector3(_targetPos.x, transform.position.y, _targetPos.z);
        Vector3 diff = moveDirect - transform.position;
        // A car returning to the garage faces its slot and moves at a speed equal to the distance,
        // so the trip takes about a second. Other moves use four times the distance, about a
        // quarter second. For example, 8 units gives speed 32.
        if (_status == "wait") {
            UnitLookRotation(_enablePlane);
            _moveSpeed = diff.magnitude;
            _deceleration = _moveSpeed / 2;
        }
        else {
            _moveSpeed = diff.magnitude * 4;
            _deceleration = _moveSpeed;
        }
        _curSpeed = _moveSpeed;
    }

    private void Update() {
        // While the push queue is not empty, every car except its head is paused.
        if (GlobalData.zona.Count == 0 || GlobalData.zona[0].GetHashCode() == gameObject.GetHashCode()) {
            if (_targetPos != Vector3.one)
                Move();
            else if (_rotateFinish)
                Rotate();
        }
    }

    /// <summary>
    ///     <para>Move exactly.</para>
    /// </summary>
    private void Move() {
        Vector3 moveDirect = new Vector3(_targetPos.x, transform.position.y, _targetPos.z);
        Vector3 diff = moveDirect - transform.position;
        float moveDistance = _curSpeed * Time.deltaTime;
        // Arrival is declared once the remaining distance fits in this frame's step, which stops
        // the car from overshooting.
        if (diff.magnitude <= moveDistance) {
            _targetPos = Vector3.one;
            // Only one opened item is closed per arrival, in this order: gate, barrier, corner,
            // cone, garage.
            if (gateOpen) {
                Actions.GateClose(_enablePlane.GetComponent<Plane>()._number);
                gateOpen = false;
            }
            else if (barrierOpen.Count != 0) {
                Actions.BarrierClose(barrierOpen[0]);
                barrierOpen.RemoveAt(0);
            }
            else if (_enablePlane.GetComponent<Plane>()._corner) {
                Actions.CornerClose(_enablePlane.GetComponent<Plane>()._number);
            }
            else if (GlobalData.conusOpen) {
                Actions.ConusClose();
            }
            else if (_garageOpen) {
                _garageOpen = false;
                Actions.GarageClose(_side);
            }
            NewUnitPosition();
            // After a waypoint, the car turns toward its real target and drives the second leg.
            if (path != null) {
                UnitLookRotation(_enablePlane);
                path = null;
                // A jump that lands on an attack platform stops here facing the target, with no
                // further rotation or drive.
                if (_jump && _enablePlane.GetComponent<Plane>()._status == "attack") {
                    _rotateFinish = false;
                    UnitLookRotation(_enablePlane);
                    return;
                }
                Drive();
            }
            else if (GlobalData.zona.Count != 0 && GlobalData.zona[0].GetHashCode() == gameObject.GetHashCode()) {
                GlobalData.zona.RemoveAt(0);
                _rotateFinish = false;
                NewPlane();
            }
            else {
                SpecialPlane();
            }
            if (GlobalData.curNumber > 1) {
                sound.Play("tires", ' ');
            }
        }
        else {
            // Inside the 1-unit buffer the speed falls by the deceleration each second, so the car
            // slows as it nears the target.
            if (diff.magnitude < _targetBuffer) {
                _curSpeed -= _deceleration * Time.deltaTime;
            }
            transform.Translate(diff.normalized * moveDistance, Space.World);
        }
    }

    /// <summary>
    ///     <para>Do rotate before every motion.</para>
    /// </summary>
    private void Rotate() {
        // Angles are compared rounded to whole degrees, and the slerp continues until they match.
        if (System.Math.Round(transform.eulerAngles.y) != System.Math.Round(_enablePlane.transform.eulerAngles.y)) {
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, _enablePlane.transform.eulerAngles.y, 0), Time.deltaTime * _rotSpeed);
        }
        else {
            // A homeward car reaching the mover's centre platform faces the field object and does
            // not copy the platform's angle.
            if (_homeward && _enablePlane.GetComponent<Plane>()._number == GlobalData.centrPlane[GlobalData.whoseMoveSide]) {
                UnitLookRotation(GameObject.Find("field"));
            }
            else {
                transform.rotation = Quaternion.Euler(0, _enablePlane.transform.eulerAngles.y, 0);
            }
            _rotateFinish = false;
            // A car reaching its garage slot drops its target and goes no further. Any other car
            // finishes the move.
            if (_status == "wait") {
                _enablePlane = null;
            }
            else {
                MoveUnit();
            }
        }
    }

    private void UnitLookRotation(GameObject obj) {
        transform.rotation = Quaternion.LookRotation(obj.transform.position - transform.position);
    }
}
