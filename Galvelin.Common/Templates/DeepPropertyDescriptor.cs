using System;
using System.ComponentModel;

namespace Galvelin.Common.Templates
{
    /// <summary>
    /// Shows a nested property as one flat property, so a grid or binding can list "Address.City"
    /// next to top-level fields. It wraps the inner descriptor and, optionally, a parent
    /// descriptor. Reads go through the parent first: the parent's value on the outer object is
    /// fetched, and the inner property is then read from it. Most other members pass straight
    /// through to the inner descriptor.
    /// </summary>
    internal class DeepPropertyDescriptor : PropertyDescriptor
    {
        public DeepPropertyDescriptor(PropertyDescriptor propertyDescriptor, PropertyDescriptor parentPropertyDescriptor)
            : base(propertyDescriptor.Name, null)
        {
            _propertyDescriptor = propertyDescriptor;
            _parentPropertyDescriptor = parentPropertyDescriptor;
        }

        public override string Name
        {
            get
            {
                // A parent "Address" and an inner "City" give "Address.City"; with no parent the
                // name is just "City".
                return _parentPropertyDescriptor == null ? _propertyDescriptor.Name : string.Format("{0}.{1}", _parentPropertyDescriptor.Name, _propertyDescriptor.Name);
            }
        }

        public override bool IsReadOnly
        {
            // With no parent this reports read-only even when the inner property is writable.
            get { return _parentPropertyDescriptor == null || _propertyDescriptor.IsReadOnly; }
        }

        public override void ResetValue(object component)
        {
            if (_propertyDescriptor != null)
                _propertyDescriptor.ResetValue(component);
        }

        public override bool CanResetValue(object component)
        {
            return _propertyDescriptor != null && _propertyDescriptor.CanResetValue(component);
        }

        public override bool ShouldSerializeValue(object component)
        {
            return _propertyDescriptor != null && _propertyDescriptor.ShouldSerializeValue(component);
        }

        public override Type ComponentType
        {
            get { return _propertyDescriptor == null ? null : _propertyDescriptor.ComponentType; }
        }

        public override Type PropertyType
        {
            get { return _propertyDescriptor == null ? null : _propertyDescriptor.PropertyType; }
        }

        public override object GetValue(object component)
        {
            // The component is swapped for the parent's value, so the inner descriptor reads from
            // the nested object.
            if (_parentPropertyDescriptor != null)
                component = _parentPropertyDescriptor.GetValue(component);
            return _propertyDescriptor.GetValue(component);
        }

        public override void SetValue(object component, object value)
        {
            if (_propertyDescriptor != null)
                _propertyDescriptor.SetValue(_parentPropertyDescriptor != null ? _parentPropertyDescriptor.GetValue(component) : null, value);
            // Listeners receive the outer component, not the nested object that was written to.
            OnValueChanged(component, EventArgs.Empty);
        }

        /// <summary>
        /// The inner descriptor is the one that is actually read, and the parent is null for a
        /// top-level property.
        /// </summary>
        private readonly PropertyDescriptor _propertyDescriptor;
        private readonly PropertyDescriptor _parentPropertyDescriptor;
    }
}
