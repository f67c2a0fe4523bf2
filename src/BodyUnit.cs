/*
 * Connects a game unit to Unity 2D physics: it gives the unit a Rigidbody2D and colliders, and it
 * turns contact messages into calls to methods chosen by name. UnitNode on the node's GameObject
 * forwards each trigger or collision message here. Each message is wrapped in a fresh Contact,
 * which holds the other unit, the averaged contact point and that collider's registered name.
 * DataUtils then gives a handler name for the other unit's unitType, and invokeContact resolves
 * that name by reflection. Colliders are tracked in colliderTable, and those created with append
 * are also listed in appendcolliderTable. Velocities are cached in fields and are pushed to the
 * rigidbody only while bodyExist is true.
 */
using FairyGUI;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Describes one contact between this unit and another one. A new Contact is built for every
/// physics callback.
/// </summary>
public class Contact
{
    public BodyUnit ownUnit { get; private set; }
    public BodyUnit otherUnit { get; private set; }
    public Collider2D otherCollider { get; private set; }

    public Vector3 contactPoint;
    public string otherColliderName;

    public Contact(BodyUnit ownObject, Collider2D other)
    {
        ownUnit = ownObject;
        // Precondition: the other collider's GameObject must carry a UnitNode whose unit is set,
        // because the chained `.unit` is read without a check.
        otherUnit = other.gameObject.GetComponent<UnitNode>().unit; // unit
        otherCollider = other;

        // A trigger message carries no contact list, so the points are read into a buffer taken
        // from DataUtils, and the buffer is handed back right after use.
        var contacts = SingletonData<DataUtils>.Instance.popContactPoint2D();
        var count = other.GetContacts(contacts);
        updateContactPoint(contacts, count);
        SingletonData<DataUtils>.Instance.pushContactPoint2D(contacts);

        updateOtherColliderName();
    }

    public Contact(BodyUnit ownObject, Collision2D coll)
    {
        ownUnit = ownObject;
        otherUnit = (coll.gameObject.GetComponent<UnitNode>()).unit; // unit
        otherCollider = coll.collider;
        // Collision2D already supplies its own contacts array, so its full length is the count.
        updateContactPoint(coll.contacts, coll.contacts.Length);

        updateOtherColliderName();
    }

    /// <summary>
    /// The flag applies to the other unit's collider. false makes it a trigger, so it stops
    /// blocking, and true makes it solid again.
    /// </summary>
    public void setEnabled(bool enabled)
    {
        this.otherCollider.isTrigger = (enabled == false);
    }

    /// <summary>
    /// Averages the first count points. For example, (0,0) and (2,4) give (1,2). A null buffer or
    /// zero count yields the zero vector, and z is always 0.
    /// </summary>
    private void updateContactPoint(ContactPoint2D[] contacts, int count)
    {
        if(contacts == null || count == 0)
        {
            this.contactPoint = Vector3.zero;
            return;
        }

        var x = 0f;
        var y = 0f;

        // Only the first count entries hold contacts; the rest of a pooled buffer is stale.
        for(var i = 0; i < count; i++)
        {
            var contactPoint = contacts[i].point;
            x += contactPoint.x;
            y += contactPoint.y;
        }
        this.contactPoint = new Vector3(x, y) / count;
    }

    private void updateOtherColliderName()
    {
        // If the collider was never registered in the other unit's table, otherColliderName is
        // left null.
        this.otherUnit.colliderTable.TryGetValue(otherCollider, out otherColliderName);
    }
}

public class BodyUnit : Unit
{
    public bool bodyExist; // Unity2Dに渡されている場合はtrue

    /// <summary>
    /// Assigned only through the body property, which keeps bodyExist in step with it.
    /// </summary>
    private Rigidbody2D _body;
    /// <summary>
    /// Cache returned by the velocity getter. It is not read back from the rigidbody, so impulses
    /// and collisions do not change it.
    /// </summary>
    private Vector2 _velocity = Vector2.zero;
    private float _angularVelocity;

    private Vector2 _position = Vector2.zero;

    public UnitNode unitNode;

    public BodyUnit()
    {

    }

    #region fairy - unity

    /// <summary>
    /// Called by UnitNode. Each Enter, Stay or Exit message maps to begin, presolve or end
    /// handling.
    /// </summary>
    public void OnTriggerEnter2D(Collider2D other)
    {
        this.OnBeginContact(new Contact(this, other));
    }

    public void OnTriggerStay2D(Collider2D other)
    {
        this.OnPresolveContact(new Contact(this, other));
    }

    public void OnTriggerExit2D(Collider2D other)
    {
        this.OnEndContact(new Contact(this, other));
    }

    public void OnCollisionEnter2D(Collision2D coll)
    {
        this.OnBeginContact(new Contact(this, coll));
    }
    public void OnCollisionStay2D(Collision2D coll)
    {
        this.OnPresolveContact(new Contact(this, coll));
    }

    public void OnCollisionExit2D(Collision2D coll)
    {
        this.OnEndContact(new Contact(this, coll));
    }
    #endregion

    #region 機能 - delegate

    private void OnBeginContact(Contact contact)
    {
        // The handler name depends on the other unit's type, so one unit can react differently to
        // each kind of unit it touches.
        OnContact(SingletonData<DataUtils>.Instance.getBeginContact(contact.otherUnit.unitType), contact);
    }

    private void OnPresolveContact(Contact contact)
    {
        OnContact(SingletonData<DataUtils>.Instance.getPresolveContact(contact.otherUnit.unitType), contact);
    }

    private void OnEndContact(Contact contact)
    {
        OnContact(SingletonData<DataUtils>.Instance.getEndContact(contact.otherUnit.unitType), contact);
    }

    private void OnContact(string methodString, Contact contact)
    {
        // Both trigger and collision paths end here, sharing one delegate cache per handler name.
        invokeContact(methodString, contact);
    }
    #endregion

    #region 機能 - del
    /// <summary>
    /// These caches map a method name to its bound delegate. A null value records a failed lookup,
    /// so reflection runs at most once per name.
    /// </summary>
    Dictionary<string, System.Action> _delegates0;
    Dictionary<string, System.Action<object>> _delegates1;
    Dictionary<string, System.Action<Contact>> _contactDelegates;

    /// <summary>
    /// This must run before any invoke call, because those calls index the dictionaries directly.
    /// Awake calls it.
    /// </summary>
    private void OnInitDelegate()
    {
        _delegates0 = new Dictionary<string, System.Action>();
        _delegates1 = new Dictionary<string, System.Action<object>>();
        _contactDelegates = new Dictionary<string, System.Action<Contact>>();
    }

    /// <summary>
    /// Looks the handler up via DataUtils.getMethod on first use and binds it to this as
    /// Action&lt;Contact&gt;. If no method is found, the contact is dropped silently.
    /// </summary>
    public void invokeContact(string func, Contact contact)
    {
        System.Action<Contact> func0 = null;
        if(_contactDelegates.TryGetValue(func, out func0) == false)
        {
            var mi = DataUtils.getMethod(this, func, true);
            if(mi != null)
            {
                func0 = (System.Action<Contact>)System.Delegate.CreateDelegate(typeof(System.Action<Contact>), this, mi);
            }

            _contactDelegates[func] = func0; // if null
        }

        if(func0 == null)
        {
            return;
        }
        func0.Invoke(contact);
    }

    /// <summary>
    /// Returns true only when a delegate was found and invoked. Calls with two or more arguments
    /// return false without any lookup.
    /// </summary>
    public bool invokeMethod(string func, object[] ps = null)
    {
        var bResult = false;

        // funcが0個の引数となるデリゲートか、もしくは引数が0個か
        if(ps == null || ps.Length == 0)
        {
            var func0 = getDelegate0(func, ps);
            if(func0 != null)
            {
                func0.Invoke();
                bResult = true;
            }
        }
        // funcが1個の引数となるデリゲートか、もしくは引数が1個か
        else if(ps.Length == 1)
        {
            var func1 = getDelegate1(func, ps);
            if(func1 != null)
            {
                func1.Invoke(ps[0]);
                bResult = true;
            }
        }

        return bResult;
    }

    private System.Action getDelegate0(string func, object[] ps)
    {
        return getDelegate<System.Action>(func, ps, _delegates0);
    }

    private System.Action<object> getDelegate1(string func, object[] ps)
    {
        return getDelegate(func, ps, _delegates1);
    }

    /// <summary>
    /// The cache key is the name alone, so a later call with the same name but other ps reuses the
    /// first result. Zero-argument and one-argument lookups use separate dictionaries.
    /// </summary>
    private T getDelegate<T>(string func, object[] ps, Dictionary<string, T> delegates) where T : class
    {
        T func1 = null;
        if(delegates.TryGetValue(func, out func1) == false)
        {
            var mi = DataUtils.getMethod(this, func, ps);
            if(mi != null)
            {
                func1 = System.Delegate.CreateDelegate(typeof(T), this, mi) as T;
            }

            delegates[func] = func1; // if null
        }
        return func1;
    }
    #endregion

    #region bodyunit

    /// <summary>
    /// Maps each created collider to its userData name. Other units read this table through Contact
    /// to learn which part they touched.
    /// </summary>
    public Dictionary<Collider2D, string> colliderTable { get; private set; }
    /// <summary>
    /// This list holds the colliders created with append set. destroyAllFixtures(false) keeps them.
    /// </summary>
    public ExtendList<Collider2D> appendcolliderTable { get; private set; }

    /// <summary>body identify</summary>
    public virtual Rigidbody2D body
    {
        get
        {
            return _body;
        }
        set
        {
            _body = value;
            bodyExist = (_body != null);
        }
    }
    /// <summary>
    /// The getter reports Static unless a subclass overrides it, and createBody reads it, so a base
    /// BodyUnit gets a static body. The setter only reaches an existing body.
    /// </summary>
    public virtual RigidbodyType2D bodyType
    {
        get => RigidbodyType2D.Static;
        set
        {
            if(this.bodyExist)
            {
                body.bodyType = value;
            }
        }
    }
    /// <summary>
    /// On non-static bodies, the setter freezes rotation when FloatConvert.isAbsZero accepts the
    /// value. So setting 0 locks rotation, and any other value unlocks it before it is applied.
    /// </summary>
    protected float angularVelocity
    {
        get
        {
            return _angularVelocity;
        }

        set
        {
            _angularVelocity = value;

            if(this.bodyExist)
            {
                if(body.bodyType != RigidbodyType2D.Static)
                {
                    body.freezeRotation = FloatConvert.isAbsZero(_angularVelocity);
                }
                body.angularVelocity = _angularVelocity;
            }
        }
    }

    public Vector2 velocity
    {
        get
        {
            return _velocity;
        }

        set
        {
            _velocity = value;

            if(this.bodyExist)
            {
                body.velocity = _velocity;
            }
        }
    }

    /// <summary>
    /// Write-only. The value is ignored while there is no body.
    /// </summary>
    public Vector2 centerOfMass
    {
        set
        {
            // 回転中心を調整する
            if(bodyExist)
            {
                body.centerOfMass = value;
            }
        }
    }

    public virtual Vector3 bodyCenter
    {
        get
        {
            return position;
        }
    }

    /// <summary>
    /// These defaults are read by createBody and createFixture. Subclasses override them to change
    /// mass, gravity, sensor state and type.
    /// </summary>
    protected virtual float mass => 1f;
    protected virtual float gravityScale => 0f;
    public virtual string unitType => "Unit";
    protected virtual bool sensor => true;
    protected virtual int unitLayer => 8;

    /// <summary>
    /// The getter reads the node, and gives zero without one. The setter writes both the node and
    /// _position.
    /// </summary>
    public virtual Vector2 position
    {
        get
        {
            if(nodeExist)
            {
                return node.xy;
            }
            return Vector2.zero;
        }
        set
        {
            if(nodeExist)
            {
                node.xy = value;
            }
            _position = value;
        }
    }

    public GameObject gameObject
    {
        get
        {
            // Null until a node exists. createBody and the one-argument createFixture overloads
            // need it.
            return nodeExist ? node.displayObject.gameObject : null;
        }
    }

    // bodyunitの初期化
    protected override void Awake()
    {
        base.Awake();

        // Both collider tables are created here, so no fixture can be registered before Awake.
        colliderTable = new Dictionary<Collider2D, string>();

        // Taken from DataUtils here, and handed back in OnDestroy.
        appendcolliderTable = SingletonData<DataUtils>.Instance.popCollider2D();

        OnInitDelegate();
    }

    protected override void prepareCreate()
    {
        base.prepareCreate();
    }

    // ここからは、createとdeleteが続く
    protected override void createNode()
    {
        base.createNode();
    }

    protected override void createExtraParts()
    {
        base.createExtraParts();

        // 衝突、その他判定用のゲームオブジェクトを作る
        if(nodeExist)
        {
            // Reuses an existing UnitNode or adds one, then points it at this unit. Without this
            // link, physics messages on the GameObject would not reach the unit, and other units'
            // Contacts could not find it.
            unitNode = gameObject.GetComponent<UnitNode>();
            if(unitNode == null)
            {
                unitNode = gameObject.AddComponent<UnitNode>();
            }
            unitNode.unit = this;
        }
    }

    protected override void createBody()
    {
        // Returning early keeps repeated calls from adding a second Rigidbody2D or duplicate
        // fixtures.
        if(bodyExist)
        {
            return;
        }

        // rigidbody生成&設定
        this.body = createBody(gameObject);

        // setupFixture
        createFixture();
    }

    /// <summary>
    /// Configures the body: its type comes from bodyType, and rotation is frozen unless static. It
    /// never sleeps, has zero drag, and uses the fixed mass value instead of auto mass.
    /// </summary>
    protected Rigidbody2D createBody(GameObject go)
    {
        var body = go.AddComponent<Rigidbody2D>();

        body.bodyType = bodyType;

        if(body.bodyType != RigidbodyType2D.Static)
        {
            // Rotation stays frozen until the angularVelocity setter receives a nonzero value.
            body.freezeRotation = true;
        }

        body.gravityScale = gravityScale;

        body.sleepMode = RigidbodySleepMode2D.NeverSleep;
        body.drag = 0f;
        body.angularDrag = 0f;

        body.useAutoMass = false;
        body.mass = mass;
        return body;
    }

    /// <summary>
    /// Hook for subclasses, called once by createBody right after the rigidbody is added.
    /// </summary>
    protected virtual void createFixture()
    {
        // ここを継承して、fixtureを作る
    }

    /// <summary>
    /// The collider goes on go, which may differ from the unit's own GameObject. It is still
    /// registered under userData, and with append it is also listed so that partial deletes keep
    /// it.
    /// </summary>
    public virtual PolygonCollider2D createFixture(PolygonCollider2DShape shape, string userData, GameObject go, bool append = false)
    {
        var fixture = go.AddComponent<PolygonCollider2D>();

        // 障害物、非障害物などを区別する
        fixture.isTrigger = this.sensor;

        // Only path 0 is set, from the shape's four points.
        fixture.SetPath(0, shape.points);
        fixture.offset = shape.offset;

        // 共通の処理まとめて
        {
            colliderTable[fixture] = userData;

            if(append)
            {
                appendcolliderTable.Add(fixture);
            }
        }
        return fixture;
    }

    /// <summary>
    /// Uses the unit's own GameObject and does not append.
    /// </summary>
    public virtual PolygonCollider2D createFixture(PolygonCollider2DShape shape, string userData = null)
    {
        return createFixture(shape, userData, gameObject, false);
    }

    public virtual CircleCollider2D createFixture(CircleCollider2DShape shape, string userData, GameObject go, bool append = false)
    {
        var fixture = go.AddComponent<CircleCollider2D>();

        // 障害物、非障害物などを区別する
        fixture.isTrigger = this.sensor;

        fixture.radius = shape.radius;
        fixture.offset = shape.offset;

        // 共通の処理まとめて
        {
            colliderTable[fixture] = userData;

            if(append)
            {
                appendcolliderTable.Add(fixture);
            }
        }
        return fixture;
    }

    public virtual CircleCollider2D createFixture(CircleCollider2DShape shape, string userData = null)
    {
        return createFixture(shape, userData, gameObject);
    }

    /// <summary>
    /// Only unregisters the collider from both tables. The component stays on its GameObject.
    /// </summary>
    public virtual void deleteFixture(Collider2D collider)
    {
        if(colliderTable.ContainsKey(collider))
        {
            colliderTable.Remove(collider);
        }

        // 存在していれば削除する
        var index = appendcolliderTable.IndexOf(collider);
        if(IntConvert.isNotFound(index) == false)
        {
            appendcolliderTable.RemoveAt(index);
        }
    }

    // nodeの子のGraphからfixtureを作る
    public void createFixtureByNode()
    {
        // Without a node, nothing happens. Otherwise each child GGraph whose name contains
        // Lowercase.Polygon becomes a box, and one containing Lowercase.Circle becomes a circle.
        // The polygon test wins when a name has both, and other children are skipped.
        if(node == null)
        {
            return;
        }

        var children = node.GetChildren();
        foreach(var child in children)
        {
            var graph = child as GGraph;
            if(graph == null)
            {
                continue;
            }

            if(graph.name.Contains(Lowercase.Polygon))
            {
                // Sizes are halved because getPoints takes half extents. A 100×40 graph gives
                // corners at ±50, ±20.
                var halfWidth = graph.size.x * 0.5f;
                var halfHeight = graph.size.y * 0.5f;
                var xy = graph.xy;
                // y is negated through OffsetRateY (-1), so a graph at (10, 30) gives the offset
                // (10, -30). The rotation is negated the same way.
                var offset = new Vector2(xy.x * BodyUnitFixture.OffsetRateX, xy.y * BodyUnitFixture.OffsetRateY);
                var shape = new PolygonCollider2DShape(halfWidth, halfHeight, offset, FloatConvert.toRadian(graph.rotation) * -1f);
                createFixture(shape, null);
            }
            else if(graph.name.Contains(Lowercase.Circle))
            {
                // The radius comes from the width alone, and the height is ignored.
                var radius = graph.size.x * 0.5f;
                var xy = graph.xy;
                var offset = new Vector2(xy.x * BodyUnitFixture.OffsetRateX, xy.y * BodyUnitFixture.OffsetRateY);
                var shape = new CircleCollider2DShape(radius, offset);
                createFixture(shape, null);
            }
        }
    }

    protected override void deleteExtraParts()
    {
        // The back link is cleared before the base deletion, so UnitNode stops pointing at this
        // unit.
        unitNode.unit = null;
        unitNode = null;
        base.deleteExtraParts();
    }

    protected override void deleteNode()
    {
        base.deleteNode();
    }

    protected override void deleteBody()
    {
        // このbody、もしくは、Unit全体を削除するときの処理をするとき
        destroyAllFixtures(true);

        if(bodyExist)
        {
            UnityEngine.Object.DestroyImmediate(_body);
            this.body = null;
        }

        base.deleteBody();
    }

    protected override void OnDestroy()
    {
        // The list goes back to DataUtils, and the field is nulled so this unit no longer holds
        // it.
        SingletonData<DataUtils>.Instance.pushCollider2D(appendcolliderTable);

        appendcolliderTable = null;

        base.OnDestroy();
    }

    public virtual void setBodyPosition(Vector3 position)
    {
        // Only moves the node. The rigidbody is not touched directly.
        this.position = position;
    }
    public virtual void resetBodyPosition(Vector3 position)
    {
        setBodyPosition(position);
    }

    public virtual void resetRadian(float radian)
    {
    }

    private void setBodyVelocity(Vector2 vel)
    {
        // The value passes through Vector2Convert.toMP before it is stored and pushed to the body.
        velocity = Vector2Convert.toMP(vel);
    }

    private void setBodyVelocity(float x, float y)
    {
        velocity = new Vector2(FloatConvert.toMP(x), FloatConvert.toMP(y));
    }

    /// <summary>
    /// Requires a body. The impulse acts on the rigidbody only, and the cached _velocity is left
    /// unchanged.
    /// </summary>
    public void setImpulse(Vector2 impulse)
    {
        // 力を加える
        body.AddForce(impulse, ForceMode2D.Impulse);
    }

    public virtual void updateLinearVelocity(Vector2 speed)
    {
        setBodyVelocity(speed);
    }

    public virtual void updateLinearVelocity(float speed, float radian)
    {
        // Polar to Cartesian: speed 2 at radian π/2 gives (0, 2) before toMP.
        var x = Mathf.Cos(radian) * speed;
        var y = Mathf.Sin(radian) * speed;
        setBodyVelocity(x, y);
    }

    public virtual void updateLinearVelocity(float speed, Vector2 targetVec)
    {
        // The direction runs from bodyCenter toward targetVec, as measured by
        // Vector2Convert.radian.
        var radian = Vector2Convert.radian(bodyCenter, targetVec);
        var x = Mathf.Cos(radian) * speed;
        var y = Mathf.Sin(radian) * speed;
        setBodyVelocity(x, y);
    }

    public virtual void removeLinearVelocity()
    {
        updateLinearVelocity(Vector2.zero);
    }

    // 全てのfixtureを削除する
    public virtual void destroyAllFixtures(bool deleteAll = true)
    {
        // 辞書に実態が入っているやつはこれで削除する
        // A copy is walked, because deleted colliders leave the table while kept ones stay
        // registered for a later full delete.
        foreach(var pair in new Dictionary<Collider2D, string>(colliderTable))
        {
            var collider = pair.Key;

            // With deleteAll false, only colliders absent from appendcolliderTable are destroyed,
            // and appended ones stay in both tables. With true, every registered collider is
            // destroyed and the append list is emptied.
            var deletion = true;
            if(deleteAll == false)
            {
                // deleteAll == false のとき append以外を削除するモード
                deletion = (appendcolliderTable.Contains(collider) == false);
            }

            if(deletion)
            {
                UnityEngine.Object.DestroyImmediate(collider);
                colliderTable.Remove(collider);
            }
        }

        if(deleteAll)
        {
            // 作られたのに辞書に入ってないやつはこっちで処理する
            appendcolliderTable.Clear();
        }
    }

    public virtual void forceDestroyAllFixtures()
    {
        // The live dictionary can be walked here, because it is cleared only after the loop.
        foreach(var pair in colliderTable)
        {
            UnityEngine.Object.DestroyImmediate(pair.Key);
        }
        colliderTable.Clear();
        appendcolliderTable.Clear();
    }

    // colliderの切り替えは後でやるのも多い
    public void updateFixturesSensor(bool sensor, List<string> keys = null)
    {
        foreach(var colliderPair in colliderTable)
        {
            var collider = colliderPair.Key;
            var key = colliderPair.Value;
            // A null keys argument switches every collider. Otherwise only colliders whose
            // userData appears in keys are switched.
            var found = (keys == null) || (keys.Contains(key));
            if(found)
            {
                collider.isTrigger = sensor;
            }
        }
    }

    public virtual void updateAngularVelocity(float speed)
    {
        // The speed passes through FloatConvert.toAngle before it reaches the angularVelocity
        // setter.
        angularVelocity = FloatConvert.toAngle(speed);
    }

    public virtual void removeAngularVelocity()
    {
        updateAngularVelocity(0f);
    }

    public virtual void updateScaleX(float scaleRate)
    {
        updateScaleX(scaleRate, node);
    }

    public virtual void updateScaleX(float scaleRate, GComponent node)
    {
        float scaleX = node.scaleX;
        // Keeps the magnitude and takes the sign from scaleRate. A current scaleX of -2 becomes 2
        // for rate 1, and stays -2 for rate -1.
        scaleX = scaleRate * Mathf.Abs(scaleX);
        node.scaleX = scaleX;
    }

    public virtual void updateScaleY(float scaleRate)
    {
        // 見た目の大きさを変える
        var scaleY = node.scaleY;
        // Same rule as for X, applied to the unit's own node.
        scaleY = scaleRate * Mathf.Abs(scaleY);
        node.scaleY = scaleY;
    }

    // velocityに応じてscaleを更新する
    public virtual void updateScaleXByLinearVelocity()
    {
        updateScaleXByLinearVelocity(Mathf.Epsilon);
    }

    public virtual void updateScaleXByLinearVelocity(float rate)
    {
        var velocity = this.velocity;
        // Faces the horizontal motion: vx = -3 calls updateScaleX(-1). A speed at or below rate
        // leaves the scale alone, and the default Mathf.Epsilon reacts to any nonzero vx.
        if(Mathf.Abs(velocity.x) > rate)
        {
            updateScaleX(velocity.x / Mathf.Abs(velocity.x));
        }
    }

    public virtual void updateScaleByScale(float scale)
    {

    }

    public override void update(float dt)
    {
        base.update(dt);
    }

    private void actualUpdatePosition(float dt)
    {
    }

    private void actualUpdateRotation(float dt)
    {
    }
    #endregion
}
