// Stand-in for the uFrame MVVM framework: view models, observable properties and collections,
// commands and the designer attributes. Properties notify only on change; every collection
// mutation, Clear included, reports the removed and the added items.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public abstract class ViewModel
{
    Controller _controller;
    internal bool initialized, viewInitialized;

    protected ViewModel() { }

    /// <summary>Setting the controller wires the commands to it.</summary>
    public Controller Controller
    {
        get { return _controller; }
        set { _controller = value; if (value != null) WireCommands(value); }
    }

    public bool Dirty { get; set; }
    public string Identifier { get; set; }

    protected virtual void WireCommands(Controller controller) { }
    public virtual void Unbind() { }
    protected virtual void FillProperties(List<ViewModelPropertyInfo> list) { }
    protected virtual void FillCommands(List<ViewModelCommandInfo> list) { }
    public virtual void Write(ISerializerStream stream) { }
    public virtual void Read(ISerializerStream stream) { }
}

public abstract class ModelPropertyBase
{
    protected ModelPropertyBase(ViewModel owner, string name) { Owner = owner; PropertyName = name; }
    public ViewModel Owner { get; private set; }
    public string PropertyName { get; private set; }
}

public class P<T> : ModelPropertyBase
{
    T _value;
    readonly List<Action<T>> _observers = new List<Action<T>>();

    public P(ViewModel owner, string name) : base(owner, name) { }

    public T Value
    {
        get { return _value; }
        set
        {
            if (EqualityComparer<T>.Default.Equals(_value, value)) return;
            _value = value;
            foreach (var observer in _observers.ToList())
                if (_observers.Contains(observer)) observer(value);
        }
    }

    internal IDisposable Subscribe(Action<T> observer)
    {
        _observers.Add(observer);
        return new Subscription(() => _observers.Remove(observer));
    }
}

internal sealed class Subscription : IDisposable
{
    Action _dispose;
    public Subscription(Action dispose) { _dispose = dispose; }
    public void Dispose() { if (_dispose != null) _dispose(); _dispose = null; }
}

public class ModelCollectionChangeEventWith<T>
{
    public ModelCollectionChangeEventWith(T[] oldItems, T[] newItems) { OldItemsOfT = oldItems; NewItemsOfT = newItems; }
    public IEnumerable<T> OldItemsOfT { get; private set; }
    public IEnumerable<T> NewItemsOfT { get; private set; }
}

/// <summary>The view side of a collection: its items as view models and a change notification.</summary>
internal interface IViewModelCollection
{
    IEnumerable<ViewModel> Items { get; }
    void AddItem(ViewModel item);
    event Action<ViewModel[], ViewModel[]> Changed;
}

public class ModelCollection<T> : ModelPropertyBase, IList<T>, IViewModelCollection
{
    readonly List<T> _items = new List<T>();

    public ModelCollection(ViewModel owner, string name) : base(owner, name) { }

    public event Action<ModelCollectionChangeEventWith<T>> CollectionChangedWith;
    event Action<ViewModel[], ViewModel[]> changed;
    event Action<ViewModel[], ViewModel[]> IViewModelCollection.Changed { add { changed += value; } remove { changed -= value; } }

    void Raise(T[] oldItems, T[] newItems)
    {
        if (CollectionChangedWith != null) CollectionChangedWith(new ModelCollectionChangeEventWith<T>(oldItems, newItems));
        if (changed != null) changed(oldItems.OfType<ViewModel>().ToArray(), newItems.OfType<ViewModel>().ToArray());
    }

    public void AddRange(IEnumerable<T> items)
    {
        var added = items.ToArray();
        _items.AddRange(added);
        Raise(new T[0], added);
    }

    public T this[int index]
    {
        get { return _items[index]; }
        set { var old = _items[index]; _items[index] = value; Raise(new[] { old }, new[] { value }); }
    }
    public int Count { get { return _items.Count; } }
    public bool IsReadOnly { get { return false; } }
    public void Add(T item) { _items.Add(item); Raise(new T[0], new[] { item }); }
    public void Insert(int index, T item) { _items.Insert(index, item); Raise(new T[0], new[] { item }); }
    public bool Remove(T item)
    {
        if (!_items.Remove(item)) return false;
        Raise(new[] { item }, new T[0]);
        return true;
    }
    public void RemoveAt(int index) { var old = _items[index]; _items.RemoveAt(index); Raise(new[] { old }, new T[0]); }
    public void Clear() { var old = _items.ToArray(); _items.Clear(); Raise(old, new T[0]); }
    public bool Contains(T item) { return _items.Contains(item); }
    public int IndexOf(T item) { return _items.IndexOf(item); }
    public void CopyTo(T[] array, int arrayIndex) { _items.CopyTo(array, arrayIndex); }
    public IEnumerator<T> GetEnumerator() { return _items.GetEnumerator(); }
    IEnumerator IEnumerable.GetEnumerator() { return _items.GetEnumerator(); }

    IEnumerable<ViewModel> IViewModelCollection.Items { get { return _items.OfType<ViewModel>().ToList(); } }
    void IViewModelCollection.AddItem(ViewModel item) { Add((T)(object)item); }
}

public class ViewModelPropertyInfo
{
    public ViewModelPropertyInfo(ModelPropertyBase property, bool isElementProperty = false, bool isCollectionProperty = false, bool isEnum = false)
    {
        Property = property; IsElementProperty = isElementProperty; IsCollectionProperty = isCollectionProperty; IsEnum = isEnum;
    }
    public ModelPropertyBase Property { get; private set; }
    public bool IsElementProperty { get; private set; }
    public bool IsCollectionProperty { get; private set; }
    public bool IsEnum { get; private set; }
}

public class ViewModelCommandInfo
{
    public ViewModelCommandInfo(string name, ICommand command) { Name = name; Command = command; }
    public string Name { get; private set; }
    public ICommand Command { get; private set; }
}

public interface ICommand
{
    void Execute(object parameter = null);
}

public class Command : ICommand
{
    readonly Action _action;
    public Command(Action action) { _action = action; }
    public void Execute(object parameter = null) { _action(); }
}

public class CommandWith<T> : ICommand
{
    readonly Action<T> _action;
    public CommandWith(Action<T> action) { _action = action; }
    public void Execute(object parameter = null) { _action(parameter == null ? default(T) : (T)parameter); }
}

public class CommandWithSender<TSender> : ICommand
{
    readonly TSender _sender;
    readonly Action<TSender> _action;
    public CommandWithSender(TSender sender, Action<TSender> action, object parent = null) { _sender = sender; _action = action; }
    public void Execute(object parameter = null) { _action(_sender); }
}

public class CommandWithSenderAndArgument<TSender, TArgument> : ICommand
{
    readonly TSender _sender;
    readonly Action<TSender, TArgument> _action;
    public CommandWithSenderAndArgument(TSender sender, Action<TSender, TArgument> action) { _sender = sender; _action = action; }
    public void Execute(object parameter = null) { _action(_sender, parameter == null ? default(TArgument) : (TArgument)parameter); }
}

[AttributeUsage(AttributeTargets.Class)]
public class DiagramInfoAttribute : Attribute { public DiagramInfoAttribute(string diagram) { } }

[AttributeUsage(AttributeTargets.Field)]
public class UFGroupAttribute : Attribute { public UFGroupAttribute(string name) { } }

[AttributeUsage(AttributeTargets.Field)]
public class UFToggleGroupAttribute : Attribute { public UFToggleGroupAttribute(string name) { } }

[AttributeUsage(AttributeTargets.Field)]
public class UFRequireInstanceMethodAttribute : Attribute { public UFRequireInstanceMethodAttribute(string method) { } }

/// <summary>Marks a property that the scene's container fills with its registered instance of that type.</summary>
[AttributeUsage(AttributeTargets.Property)]
public class InjectAttribute : Attribute { }
