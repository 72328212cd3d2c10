// Stand-in for the uFrame MVVM framework: views and their bindings. A view gets its view model in
// Awake (created, or shared through the scene's identifier), binds in Start, and rebinds when its
// view model is replaced. Property bindings call the handler with the current value and on each
// change; collection bindings create views for the items (model-first) or adopt the child views
// already in the scene (scene-first).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public abstract class ViewBase : MonoBehaviour
{
    /// <summary>Inspector: views naming the same identifier share one view model.</summary>
    public string _identifier;

    [NonSerialized] ViewModel _viewModel;
    [NonSerialized] bool _bound;
    [NonSerialized] readonly List<IDisposable> _bindings = new List<IDisposable>();
    [NonSerialized] internal readonly List<ModelViewModelCollectionBinding> pendingCollections = new List<ModelViewModelCollectionBinding>();

    static readonly GameManagerAccessor gameManagerAccessor = new GameManagerAccessor();
    static readonly ViewBindingsAccessor viewBindingsAccessor = new ViewBindingsAccessor();

    protected GameManagerAccessor GameManager { get { return gameManagerAccessor; } }
    protected ViewBindingsAccessor ViewBindings { get { return viewBindingsAccessor; } }

    public ViewModel ViewModelObject
    {
        get
        {
            if (_viewModel == null) _viewModel = CreateModel();
            return _viewModel;
        }
        set
        {
            if (ReferenceEquals(_viewModel, value)) return;
            bool wasBound = _bound;
            Unbind();
            _viewModel = value;
            if (wasBound) BindAll();
        }
    }

    public abstract string DefaultIdentifier { get; }
    public abstract Type ViewModelType { get; }
    public abstract bool IsMultiInstance { get; }
    public string Identifier { get { return string.IsNullOrEmpty(_identifier) ? DefaultIdentifier : _identifier; } }

    public abstract ViewModel CreateModel();
    protected abstract void InitializeViewModel(ViewModel viewModel);

    /// <summary>
    /// Finds or creates the view model: a single-instance view (or one with an identifier) shares the
    /// scene's view model of that identifier. The first view to get a view model copies its inspector
    /// values into it; then the controller's commands are wired and the controller initializes it once.
    /// </summary>
    protected ViewModel RequestViewModel(Controller controller)
    {
        var sceneManager = global::GameManager.ActiveSceneManager;
        bool shared = sceneManager != null && (!IsMultiInstance || !string.IsNullOrEmpty(_identifier));
        var vm = shared ? sceneManager.FindViewModel(Identifier) : null;
        if (vm == null)
        {
            vm = (controller == null ? null : controller.CreateEmpty()) ?? (ViewModel)Activator.CreateInstance(ViewModelType);
            vm.Identifier = Identifier;
            if (shared)
            {
                sceneManager.RegisterViewModel(Identifier, vm);
                if (!IsMultiInstance && sceneManager.Container.Resolve(vm.GetType(), null) == null)
                    sceneManager.Container.RegisterInstance(vm.GetType(), vm, null);
            }
        }
        _viewModel = vm;
        if (!vm.viewInitialized)
        {
            vm.viewInitialized = true;
            InitializeViewModel(vm);
        }
        if (controller != null)
        {
            if (vm.Controller != controller) vm.Controller = controller;
            controller.InitializeOnce(vm);
        }
        return vm;
    }

    public virtual void Bind() { }
    protected virtual void Apply() { }

    public virtual void Awake()
    {
        var vm = ViewModelObject;
    }

    public virtual void OnEnable() { }

    public virtual void Start()
    {
        if (!_bound) BindAll();
    }

    void OnDestroy() { Unbind(); }

    /// <summary>Binds an awake view now, ahead of its Start (a view adopted scene-first may be hidden before it starts).</summary>
    internal void BindIfAwake()
    {
        if (awoken && !_bound) BindAll();
    }

    void BindAll()
    {
        _bound = true;
        Bind();
        foreach (var binding in pendingCollections.ToList()) binding.Start();
        pendingCollections.Clear();
        Apply();
    }

    void Unbind()
    {
        foreach (var binding in _bindings) binding.Dispose();
        _bindings.Clear();
        pendingCollections.Clear();
        _bound = false;
    }

    internal void AddBinding(IDisposable binding) { _bindings.Add(binding); }

    /// <summary>Clones the prefab registered (Resources) under the view model's name without "ViewModel"; no view for no view model.</summary>
    protected ViewBase InstantiateView(ViewModel viewModel)
    {
        if (viewModel == null) return null;
        string name = viewModel.GetType().Name;
        if (name.EndsWith("ViewModel")) name = name.Substring(0, name.Length - "ViewModel".Length);
        var prefab = Resources.Load(name, typeof(GameObject)) as GameObject;
        if (prefab == null) { Debug.Log("No view prefab '" + name + "' for " + viewModel.GetType().Name); return null; }
        return InstantiateView(prefab, viewModel);
    }

    protected ViewBase InstantiateView(GameObject prefab, ViewModel viewModel)
    {
        ViewBase view = null;
        EngineHost.Build(() =>
        {
            var go = (GameObject)Instantiate(prefab);
            go.transform.parent = transform;
            view = go.GetComponent<ViewBase>();
            if (view != null) view.ViewModelObject = viewModel;
        });
        return view;
    }

    internal ViewBase InstantiateViewFor(ViewModel viewModel) { return InstantiateView(viewModel); }

    protected void ExecuteCommand(ICommand command, object argument = null)
    {
        if (command != null) command.Execute(argument);
    }
}

/// <summary>What a view reaches as GameManager: the active scene's container.</summary>
public sealed class GameManagerAccessor
{
    public GameContainer Container { get { return global::GameManager.Container; } }
}

public sealed class ViewBindingsAccessor
{
    /// <summary>Calls changed with the property's current value, then on each change, until the view unbinds.</summary>
    public void BindProperty<T>(ViewBase view, Func<P<T>> property, Action<T> changed)
    {
        var p = property();
        view.AddBinding(p.Subscribe(changed));
        changed(p.Value);
    }

    public ModelViewModelCollectionBinding BindToViewCollection<T>(ViewBase view, Func<ModelCollection<T>> collection, bool viewFirst = false) where T : ViewModel
    {
        var binding = new ModelViewModelCollectionBinding(view, collection(), typeof(T));
        if (viewFirst) binding.ViewFirst();
        view.AddBinding(binding);
        view.pendingCollections.Add(binding);
        return binding;
    }
}

public static class ViewBindingExtensions
{
    static readonly ViewBindingsAccessor accessor = new ViewBindingsAccessor();

    public static void BindProperty<T>(this ViewBase view, Func<P<T>> property, Action<T> changed)
    {
        accessor.BindProperty(view, property, changed);
    }

    public static ModelViewModelCollectionBinding BindToViewCollection<T>(this ViewBase view, Func<ModelCollection<T>> collection, bool viewFirst = false) where T : ViewModel
    {
        return accessor.BindToViewCollection(view, collection, viewFirst);
    }
}

/// <summary>
/// Keeps views in step with a collection. Configured after creation; it starts once the view's Bind
/// has returned: scene-first adopts the child views in hierarchy order, adds their view models and
/// binds the adopted views that are awake; model-first creates a view for each item; then each add
/// creates a view and each removal calls the remove handler.
/// </summary>
public class ModelViewModelCollectionBinding : IDisposable
{
    readonly ViewBase _view;
    readonly IViewModelCollection _collection;
    readonly Type _itemType;
    readonly List<KeyValuePair<ViewModel, ViewBase>> _views = new List<KeyValuePair<ViewModel, ViewBase>>();
    Transform _parent;
    bool _viewFirst, _started;
    Action<ViewBase> _add, _remove;
    Func<ViewModel, ViewBase> _create;

    internal ModelViewModelCollectionBinding(ViewBase view, IViewModelCollection collection, Type itemType)
    {
        _view = view; _collection = collection; _itemType = itemType;
    }

    public ModelViewModelCollectionBinding SetParent(Transform parent) { _parent = parent; return this; }
    public ModelViewModelCollectionBinding ViewFirst() { _viewFirst = true; return this; }
    public ModelViewModelCollectionBinding SetAddHandler(Action<ViewBase> handler) { _add = handler; return this; }
    public ModelViewModelCollectionBinding SetRemoveHandler(Action<ViewBase> handler) { _remove = handler; return this; }
    public ModelViewModelCollectionBinding SetCreateHandler(Func<ViewModel, ViewBase> handler) { _create = handler; return this; }

    internal void Start()
    {
        if (_started) return;
        _started = true;
        if (_viewFirst)
        {
            var adopted = SceneViews(_parent != null ? _parent : _view.transform).ToList();
            foreach (var view in adopted)
            {
                var vm = view.ViewModelObject;
                if (!_collection.Items.Contains(vm)) _collection.AddItem(vm);
                Added(vm, view);
            }
            foreach (var view in adopted) view.BindIfAwake();
        }
        else
        {
            foreach (var vm in _collection.Items) CreateView(vm);
        }
        _collection.Changed += Changed;
    }

    // The first view of the item type on each object below the root, not looking inside an adopted view.
    IEnumerable<ViewBase> SceneViews(Transform root)
    {
        foreach (var child in root.Cast<Transform>())
        {
            var view = child.GetComponents<ViewBase>().FirstOrDefault(v => v != _view && _itemType.IsAssignableFrom(v.ViewModelType));
            if (view != null) yield return view;
            else foreach (var nested in SceneViews(child)) yield return nested;
        }
    }

    void Changed(ViewModel[] oldItems, ViewModel[] newItems)
    {
        foreach (var vm in oldItems)
        {
            int i = _views.FindIndex(p => p.Key == vm);
            if (i < 0) continue;
            var view = _views[i].Value;
            _views.RemoveAt(i);
            if (_remove != null) _remove(view);
        }
        foreach (var vm in newItems)
            if (!_views.Any(p => p.Key == vm)) CreateView(vm);
    }

    void CreateView(ViewModel vm)
    {
        var view = _create != null ? _create(vm) : _view.InstantiateViewFor(vm);
        if (view == null) return;
        view.transform.parent = _parent != null ? _parent : _view.transform;
        Added(vm, view);
    }

    void Added(ViewModel vm, ViewBase view)
    {
        _views.Add(new KeyValuePair<ViewModel, ViewBase>(vm, view));
        if (_add != null) _add(view);
    }

    public void Dispose() { _collection.Changed -= Changed; }
}
